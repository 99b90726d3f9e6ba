/*
 * Describes a directory that exists only by name as remote file data: apart from the name given at
 * construction, every member returns a fixed value, marking a parentless, unsynchronized,
 * unencrypted, read-only folder with no real dates.
 */
using System;
using System.IO;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.RemoteCommunication;

namespace CFS.Nodes.VirtualDirectories {
	class VirtualDirectoryInfo : IRemoteFileData {
		readonly string _name;

		public VirtualDirectoryInfo(string name) {
			_name = name;
		}

		public long Id {
			get { return 0; }
		}

		/// <summary>
		/// ParentId is 0 while IsParentSpecified reports false, which tells readers that no parent
		/// is set.
		/// </summary>
		public long ParentId {
			get { return 0; }
		}

		public bool IsParentSpecified {
			get { return false; }
		}

		public DateTime? LastChildRemovalDate {
			get { return null; }
		}

		public string Name {
			get { return _name; }
		}

		public DateTime AdditionDate {
			get { return FileSystemElement.NullDateTimeValue; }
		}

		public DateTime LastModificationDate {
			get { return FileSystemElement.NullDateTimeValue; }
		}

		public DateTime? LocalModificationDate {
			get { return FileSystemElement.NullDateTimeValue; }
		}

		public FileAttributes Attributes {
			get { return FileAttributes.Directory; }
		}

		/// <summary>
		/// Reading Size always throws InvalidOperationException, so callers must check IsFolder,
		/// which is true here, before asking for a size.
		/// </summary>
		public long Size {
			get { throw new InvalidOperationException(); }
		}

		public bool IsFolder {
			get { return true; }
		}

		public bool IsSynchronized {
			get { return false; }
		}

		public bool IsSynchronizationRoot {
			get { return false; }
		}

		public bool HasWritePrivilege {
			get { return false; }
		}

		public bool IsSharingRoot {
			get { return false; }
		}

		public DatabaseFileRecoveryState RecoveryState {
			get { return DatabaseFileRecoveryState.None; }
		}

		public EncryptionType Encryption {
			get { return EncryptionType.None; }
		}

		public bool IsVersioned {
			get { return false; }
		}
	}
}
