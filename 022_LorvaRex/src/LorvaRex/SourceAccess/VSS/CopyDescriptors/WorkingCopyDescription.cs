/*
 * Holds what is recorded about one working copy of a file: its numeric id, the original and
 * working-copy paths, the shadow copy it came from, a hash and a creation time. The setters store
 * values as given, with no checks.
 */
using System;

namespace LorvaRex.SourceAccess.VSS.CopyDescriptors
{
	public class WorkingCopyDescription
	{
		private long copyId;

		private string originalFilePath;

		private string workingCopyPath;

		private Guid shadowCopyOfOrigin;

		private byte[] hashSum;

		private DateTime creationTime;

		public DateTime CreationTime
		{
			get
			{
				return this.creationTime;
			}
			set
			{
				this.creationTime = value;
			}
		}

		/// <summary>
		/// The array itself is stored and returned, so changing its bytes elsewhere also changes
		/// this object.
		/// </summary>
		public byte[] HashSum
		{
			get
			{
				return this.hashSum;
			}
			set
			{
				this.hashSum = value;
			}
		}

		public Guid ShadowCopyOfOrigin
		{
			get
			{
				return this.shadowCopyOfOrigin;
			}
			set
			{
				this.shadowCopyOfOrigin = value;
			}
		}

		public long CopyId
		{
			get
			{
				return this.copyId;
			}
			set
			{
				this.copyId = value;
			}
		}

		public string OriginalFilePath
		{
			get
			{
				return this.originalFilePath;
			}
			set
			{
				this.originalFilePath = value;
			}
		}

		public string WorkingCopyPath
		{
			get
			{
				return this.workingCopyPath;
			}
			set
			{
				this.workingCopyPath = value;
			}
		}
	}
}
