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

	[XmlType(Namespace = "http://tpbackup.session.ejb.ws.galrarix.dalnerix.com/"), Serializable, GeneratedCode("System.Xml", "4.7.2053.0"), DebuggerStepThrough]
	public class GetRootSharedByUserByFileName
	{
		private string userLoginField;

		private string rootNameField;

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
		public string rootName
		{
			get
			{
				return this.rootNameField;
			}
			set
			{
				this.rootNameField = value;
			}
		}
	}

	[Serializable, XmlType(Namespace = "http://tpbackup.session.ejb.ws.galrarix.dalnerix.com/"), DebuggerStepThrough, GeneratedCode("System.Xml", "4.7.2053.0")]
	public class GetRootSharedByUserByFileNameResponse
	{
		private FileV2 rootField;

		private IBardWSError errField;

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public FileV2 root
		{
			get
			{
				return this.rootField;
			}
			set
			{
				this.rootField = value;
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
	public class GetRootSharedByUserByFileNameCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal GetRootSharedByUserByFileNameCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public GetRootSharedByUserByFileNameResponse Result
		{
			get
			{
				base.RaiseExceptionIfNecessary();
				return (GetRootSharedByUserByFileNameResponse)this.results[0];
			}
		}
	}
}
