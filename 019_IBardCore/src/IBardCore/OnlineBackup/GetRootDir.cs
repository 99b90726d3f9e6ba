/*
 * Maps the reply of a root-directory request to objects. XmlSerializer fills GetRootDirResponse
 * with a FileV2 and an IBardWSError, and the asynchronous client hands that response back through
 * GetRootDirCompletedEventArgs, whose Result rethrows any failure before returning it.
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

	[DebuggerStepThrough, Serializable, XmlType(Namespace = "http://tpbackup.session.ejb.ws.galrarix.dalnerix.com/"), GeneratedCode("System.Xml", "4.7.2053.0")]
	public class GetRootDirResponse
	{
		private FileV2 fileField;

		private IBardWSError errField;

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public FileV2 file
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
	public class GetRootDirCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal GetRootDirCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public GetRootDirResponse Result
		{
			get
			{
				// Throws if the call failed or was cancelled, so a caller reading Result never
				// gets an unfilled response. The cast expects the response object at index zero.
				base.RaiseExceptionIfNecessary();
				return (GetRootDirResponse)this.results[0];
			}
		}
	}
}
