/*
 * Wraps a non-folder server entry as a cached file node, exposing its size, a damage flag and a
 * FileSnapshot copy; the constructor rejects folder data.
 */
using System;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using CFS.Nodes.Snapshots;
using JalraNia.RemoteCommunication;

namespace CFS.Nodes
{
    class IBardFile : FileSystemElement,JalraNia.FunctionalSubsystems.CachedFileSystem.IFile
    {
        public IBardFile(Cache cache,
                         Directory parent,
                         IRemoteFileData databaseFileInfo)
            : base(cache, parent, databaseFileInfo)
        {
            if (databaseFileInfo.IsFolder)
            {
                throw new ArgumentException("databaseFileInfo");
            }
        }

        public long Size { get { return FileInfo.Size; } }

        public bool IsDamaged
        {
            // Damaged means the recovery state is anything other than Complete or Unrepairable, so
            // an unrepairable file is not reported as damaged.
            get { return FileInfo.RecoveryState != DatabaseFileRecoveryState.Complete && FileInfo.RecoveryState != DatabaseFileRecoveryState.Unrepairable; }
        }

        public IFile CreateSnapshot()
        {
            return new FileSnapshot(this);
        }

        public override void Accept(IFileSystemElementVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
