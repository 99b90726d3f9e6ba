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
	public class GetRemoteCommandsResponse
	{
		private XmlRemoteCommand[] remoteCommandListResultField;

		private IBardWSError errField;

		[XmlArray(Form = XmlSchemaForm.Unqualified), XmlArrayItem("remoteCommand", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
		public XmlRemoteCommand[] remoteCommandListResult
		{
			get
			{
				return this.remoteCommandListResultField;
			}
			set
			{
				this.remoteCommandListResultField = value;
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
	public class GetRemoteCommandsCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal GetRemoteCommandsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public GetRemoteCommandsResponse Result
		{
			get
			{
				base.RaiseExceptionIfNecessary();
				return (GetRemoteCommandsResponse)this.results[0];
			}
		}
	}
}
