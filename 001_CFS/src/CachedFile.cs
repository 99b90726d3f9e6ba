using JalraNia.RemoteCommunication;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

    sealed class CachedFile : CachedElement, IFile, IFileSystemElement
    {
        public CachedFile(FileSystemContext context, CachedDirectoryNode parent, IRemoteFileData fileData)
            : base(context, parent, fileData)
        {
        }

        public long Size
        {
            get
            {
                return GetRemoteData().Size;
            }
        }

        public bool IsDamaged
        {
            get
            {
                if (GetRemoteData().RecoveryState == DatabaseFileRecoveryState.Recovered)
                    return false;

                return GetRemoteData().RecoveryState != default(DatabaseFileRecoveryState);
            }
        }

        public IFile CreateSnapshot()
        {
            return new CFS.Nodes.Snapshots.FileSnapshot(this);
        }

		public override void Accept(IFileSystemElementVisitor argVisitor)
		{
			argVisitor.Visit ((IFile)this);
		}

    }
