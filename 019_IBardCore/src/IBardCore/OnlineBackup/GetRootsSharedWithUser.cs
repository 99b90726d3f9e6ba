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

	[DebuggerStepThrough, GeneratedCode("System.Xml", "4.7.2053.0"), Serializable, XmlType(Namespace = "http://tpbackup.session.ejb.ws.galrarix.dalnerix.com/")]
	public class GetRootsSharedWithUser
	{
		private string userLoginField;

		private long lastIdField;

		private bool lastIdFieldSpecified;

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string userLogin
		{
			get
			{
				return this.userLoginField;
			}
			set
			{
				this.userLoginField = value;
			}
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public long lastId
		{
			get
			{
				return this.lastIdField;
			}
			set
			{
				this.lastIdField = value;
			}
		}

		[XmlIgnore]
		public bool lastIdSpecified
		{
			get
			{
				return this.lastIdFieldSpecified;
			}
			set
			{
				this.lastIdFieldSpecified = value;
			}
		}
	}

	[GeneratedCode("System.Xml", "4.7.2053.0"), XmlType(Namespace = "http://tpbackup.session.ejb.ws.galrarix.dalnerix.com/"), DebuggerStepThrough, Serializable]
	public class GetRootsSharedWithUserResponse
	{
		private FileV2ListPart filesListPartField;

		private IBardWSError errField;

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public FileV2ListPart filesListPart
		{
			get
			{
				return this.filesListPartField;
			}
			set
			{
				this.filesListPartField = value;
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

	[GeneratedCode("System.Web.Services", "4.7.2053.0"), DebuggerStepThrough]
	public class GetRootsSharedWithUserCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal GetRootsSharedWithUserCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public GetRootsSharedWithUserResponse Result
		{
			get
			{
				base.RaiseExceptionIfNecessary();
				return (GetRootsSharedWithUserResponse)this.results[0];
			}
		}
	}
}
