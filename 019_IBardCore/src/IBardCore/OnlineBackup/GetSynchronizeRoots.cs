/*
 * Describes a request for synchronized roots and its reply. GetSynchronizeRoots sends usid and an
 * optional lastId, and XmlSerializer fills GetSynchronizeRootsResponse with a
 * SynchronizedFileListPart and an IBardWSError. GetSynchronizeRootsCompletedEventArgs returns that
 * reply to asynchronous callers once any error has been rethrown.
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

	[XmlType(Namespace = "http://tpbackup.session.ejb.ws.galrarix.dalnerix.com/"), Serializable, GeneratedCode("System.Xml", "4.7.2053.0"), DebuggerStepThrough]
	public class GetSynchronizeRoots
	{
		private string usidField;

		private long lastIdField;

		private bool lastIdFieldSpecified;

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string usid
		{
			get
			{
				return this.usidField;
			}
			set
			{
				this.usidField = value;
			}
		}

		/// <summary>
		/// Written only when lastIdSpecified is true, so setting lastId by itself changes nothing
		/// in the request.
		/// </summary>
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

		/// <summary>
		/// XmlSerializer finds this flag by its name and uses it to decide whether lastId is sent.
		/// With lastId = 42 and the flag left false, the request has no lastId element; with the
		/// flag set to true, the request carries 42.
		/// </summary>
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

	[DebuggerStepThrough, GeneratedCode("System.Xml", "4.7.2053.0"), Serializable, XmlType(Namespace = "http://tpbackup.session.ejb.ws.galrarix.dalnerix.com/")]
	public class GetSynchronizeRootsResponse
	{
		private SynchronizedFileListPart iBardSynchronizedFilesListPartField;

		private IBardWSError errField;

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public SynchronizedFileListPart iBardSynchronizedFilesListPart
		{
			get
			{
				return this.iBardSynchronizedFilesListPartField;
			}
			set
			{
				this.iBardSynchronizedFilesListPartField = value;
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
	public class GetSynchronizeRootsCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		internal GetSynchronizeRootsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public GetSynchronizeRootsResponse Result
		{
			get
			{
				// An error or a cancellation surfaces here as an exception instead of as a null or
				// partial result.
				base.RaiseExceptionIfNecessary();
				return (GetSynchronizeRootsResponse)this.results[0];
			}
		}
	}
}
