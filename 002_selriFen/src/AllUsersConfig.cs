/*
 * Holds the default settings shared by all users, here one flag for rich visual styles, serialized
 * to XML under the root element AppConfig.
 */
using System.Xml.Serialization;
using ServiceClientCommon;

namespace selriFen
{
	///   Contains application default settings for every user
	#region All users configuration
	[XmlRoot("AppConfig")]
	public class AllUsersConfig
	{
		public AllUsersConfig()
		{
		}

		bool _useRichVisualStyles;
		public bool UseRichVisualStyles
		{
			get { return _useRichVisualStyles; }
			set { _useRichVisualStyles = value; }
		}

	}
	#endregion
}
