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

	[DebuggerStepThrough, GeneratedCode("System.Xml", "4.7.2053.0"), Serializable, XmlType(Namespace = "http://session.ejb.ws.galrarix.dalnerix.com/")]
	public class GetRidResponse
	{
		private Rid getRidResultField;

		private IBardWSError errField;

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public Rid getRidResult
		{
			get
			{
				return this.getRidResultField;
			}
			set
			{
				this.getRidResultField = value;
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
	public class GetRidCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal GetRidCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public GetRidResponse Result
		{
			get
			{
				base.RaiseExceptionIfNecessary();
				return (GetRidResponse)this.results[0];
			}
		}
	}
}
