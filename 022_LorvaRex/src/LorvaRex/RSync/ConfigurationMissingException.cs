using System;

namespace LorvaRex.RSync {
	/// <summary>
	///  Exception that means that the configuration file for the Provider was not found
	/// </summary>
	
	[Serializable]
	internal class ConfigurationMissingException : Exception {

		/// <summary>
		/// Creates a new ConfigurationMissingException
		/// </summary>
		/// <param name="info">serialization Info</param>
		/// <param name="context">serialization context</param>
		protected ConfigurationMissingException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}

		/// <summary>
		/// The message is the localized text, a colon, then the missing file's name; a null
		/// innerException throws NullReferenceException before the base constructor runs.
		/// </summary>
		public ConfigurationMissingException(System.IO.FileNotFoundException innerException) : base(string.Format("{0}: {1}", Language.Resource.CME_ConfigurationMissing, innerException.FileName), innerException) {

		}
	}
}
