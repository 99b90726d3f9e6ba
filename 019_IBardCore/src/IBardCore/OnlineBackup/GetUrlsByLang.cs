/*
 * Holds the request and reply for looking up URLs by language. GetUrlsByLang sends one lang
 * string, GetUrlsByLangResponse receives a Urls object and an IBardWSError, and
 * GetUrlsByLangCompletedEventArgs passes that reply to asynchronous callers.
 */
namespace IBardCore.OnlineBackup
{
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using System.Web.Services;
	using System.ComponentModel;
	using System.Web.Services.Protocols;
	using System;

	[XmlType(Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/"), Serializable, DebuggerStepThrough, GeneratedCode("System.Xml", "4.7.2053.0")]
	public class GetUrlsByLang
	{
		private string langField;

		/// <summary>
		/// A null lang is left out of the request rather than sent as an empty element.
		/// </summary>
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
	}

	[Serializable, GeneratedCode("System.Xml", "4.7.2053.0"), DebuggerStepThrough, XmlType(Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/")]
	public class GetUrlsByLangResponse
	{
		private Urls urlsField;

		private IBardWSError errField;

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public Urls urls
		{
			get
			{
				return this.urlsField;
			}
			set
			{
				this.urlsField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public IBardWSError err
		{
			get
			{
				return this.errField;
			}
			set
			{
				this.errField = value;
			}
		}
	}

	[DebuggerStepThrough, GeneratedCode("System.Web.Services", "4.7.2053.0")]
	public class GetUrlsByLangCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		/// <summary>
		/// Internal, so only code in this assembly builds these arguments; results must hold the
		/// reply at index 0 for Result to work.
		/// </summary>
		internal GetUrlsByLangCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public GetUrlsByLangResponse Result
		{
			get
			{
				// Throws instead of returning when the call failed or was cancelled.
				base.RaiseExceptionIfNecessary();
				return (GetUrlsByLangResponse)this.results[0];
			}
		}
	}
}
