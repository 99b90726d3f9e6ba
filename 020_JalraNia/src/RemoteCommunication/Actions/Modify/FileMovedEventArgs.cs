/*
 * Immutable event arguments that pair the id of a moved file with the id of its new parent; both
 * ids are fixed at construction.
 */
namespace JalraNia.RemoteCommunication.Actions.Modify
{
    using System;

    public class FileMovedEventArgs : EventArgs
    {
        private long fileId;
        private long newParentId;

        public FileMovedEventArgs(long fileId, long newParentId)
        {
            this.fileId = fileId;
            this.newParentId = newParentId;
        }

        public long FileId
        {
            get
            {
                return this.fileId;
            }
        }

        public long NewParentId
        {
            get
            {
                return this.newParentId;
            }
        }
    }
}
