/*
 * Immutable event arguments holding only a file id; unlike FileUnsharedWithUserEventArgs, they
 * carry no user login.
 */
namespace JalraNia.RemoteCommunication.Actions.Share
{
    using System;

    public class FileUnsharedWithAllUsersEventArgs : EventArgs
    {
        private long fileId;

        public FileUnsharedWithAllUsersEventArgs(long fileId)
        {
            this.fileId = fileId;
        }

        public long FileId
        {
            get
            {
                return this.fileId;
            }
        }
    }
}
