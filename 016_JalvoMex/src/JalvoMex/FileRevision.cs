/*
 * A serializable pair of a file id and a revision number, either of which may be null. Both are
 * set only by the constructor because the setters are private, so a FileRevision does not change
 * once built.
 */
using JalraNia.FunctionalSubsystems.CachedFileSystem;

using System;

namespace JalvoMex
{
    [Serializable]
    public class FileRevision : IFileRevision
    {
        private Nullable<Int64> fileId;
        private Nullable<Int32> revision;

        public FileRevision(Nullable<Int64> fileId, Nullable<Int32> revision)
        {
            FileId = fileId;
            Revision = revision;
        }

        public Nullable<Int64> FileId
        {
            get
            {
                return fileId;
            }
            private set
            {
                fileId = value;
            }
        }

        public Nullable<Int32> Revision
        {
            get
            {
                return revision;
            }
            private set
            {
                revision = value;
            }
        }
    }
}
