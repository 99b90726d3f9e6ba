/*
 * Defines a request body that XmlSerializer writes as two unqualified string elements, lang and
 * product; either one left null is omitted from the XML.
 */
namespace IBardCore.OnlineBackup
{
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	using System;

	[Serializable, XmlType(Namespace = "http://tpbackup.session.ejb.ws.galrarix.dalnerix.com/"), GeneratedCode("System.Xml", "4.7.2053.0"), DebuggerStepThrough]
	public class GetUrlsDictByLang
	{
		private string langField;

		private string productField;

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string lang
		{
			get
			{
				return this.langField;
			}
			set
			{
				this.langField = value;
			}
		}

		/// <summary>
		/// Set independently of lang, with no check that either value is present.
		/// </summary>
		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string product
		{
			get
			{
				return this.productField;
			}
			set
			{
				this.productField = value;
			}
		}
	}
}
