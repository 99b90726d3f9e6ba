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

	[XmlType(Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/"), GeneratedCode("System.Xml", "4.7.2053.0"), DebuggerStepThrough, Serializable]
	public class GetRemoteFileDetail
	{
		private long fileIdField;

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public long fileId
		{
			get
			{
				return this.fileIdField;
			}
			set
			{
				this.fileIdField = value;
			}
		}
	}

	[GeneratedCode("System.Xml", "4.7.2053.0"), DebuggerStepThrough, Serializable, XmlType(Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/")]
	public class GetRemoteFileDetailResponse
	{
		private RemoteFileDetail remoteFileResultField;

		private IBardWSError errField;

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public RemoteFileDetail remoteFileResult
		{
			get
			{
				return this.remoteFileResultField;
			}
			set
			{
				this.remoteFileResultField = value;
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
	public class GetRemoteFileDetailCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal GetRemoteFileDetailCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public GetRemoteFileDetailResponse Result
		{
			get
			{
				base.RaiseExceptionIfNecessary();
				return (GetRemoteFileDetailResponse)this.results[0];
			}
		}
	}
}
