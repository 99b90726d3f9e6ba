/*
 * Defines the request and reply for fetching a special folder. GetSpecialFolder carries two
 * strings, type and typeOptions, that XmlSerializer writes as unqualified elements; the reply
 * holds a BaseFile and an IBardWSError, and GetSpecialFolderCompletedEventArgs delivers that reply
 * to asynchronous callers.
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

	[Serializable, GeneratedCode("System.Xml", "4.7.2053.0"), DebuggerStepThrough, XmlType(Namespace = "http://tpbackup.session.ejb.ws.galrarix.dalnerix.com/")]
	public class GetSpecialFolder
	{
		private string typeField;

		private string typeOptionsField;

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string type
		{
			get
			{
				return this.typeField;
			}
			set
			{
				this.typeField = value;
			}
		}

		/// <summary>
		/// A null value leaves this element out of the request, because XmlSerializer writes
		/// nothing for a null string unless IsNullable is set.
		/// </summary>
		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string typeOptions
		{
			get
			{
				return this.typeOptionsField;
			}
			set
			{
				this.typeOptionsField = value;
			}
		}
	}

	[Serializable, GeneratedCode("System.Xml", "4.7.2053.0"), XmlType(Namespace = "http://tpbackup.session.ejb.ws.galrarix.dalnerix.com/"), DebuggerStepThrough]
	public class GetSpecialFolderResponse
	{
		private BaseFile fileField;

		private IBardWSError errField;

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public BaseFile file
		{
			get
			{
				return this.fileField;
			}
			set
			{
				this.fileField = value;
			}
		}

		/// <summary>
		/// Stays null when the reply has no err element, so callers can test it before they use
		/// file.
		/// </summary>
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
	public class GetSpecialFolderCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal GetSpecialFolderCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public GetSpecialFolderResponse Result
		{
			get
			{
				// Rethrows the stored error, or throws for a cancelled call, before the cast reads
				// results[0].
				base.RaiseExceptionIfNecessary();
				return (GetSpecialFolderResponse)this.results[0];
			}
		}
	}
}
