/*
 * Immutable event arguments pairing a file id with one user login, both set once by the
 * constructor; FileUnsharedWithAllUsersEventArgs carries the file id alone.
 */
namespace JalraNia.RemoteCommunication.Actions.Share
{
    using System;

    public class FileUnsharedWithUserEventArgs : EventArgs
    {
        private long fileId;
        private string userLogin;

        public FileUnsharedWithUserEventArgs(long fileId, string userLogin)
        {
            this.fileId = fileId;
            this.userLogin = userLogin;
        }

        public long FileId
        {
            get
            {
                return this.fileId;
            }
        }

        public string UserLogin
        {
            get
            {
                return this.userLogin;
            }
        }
    }
}
