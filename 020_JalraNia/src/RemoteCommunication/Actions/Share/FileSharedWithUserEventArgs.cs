/*
 * Immutable event arguments describing a share of one file with one user: the file id, the user's
 * login, and separate read and write flags. All four values are fixed by the constructor and
 * exposed through read-only properties. The two flags are independent, so any combination,
 * including both false, can be carried.
 */
namespace JalraNia.RemoteCommunication.Actions.Share
{
    using System;

    public class FileSharedWithUserEventArgs : EventArgs
    {
        private long fileId;
        private string userLogin;
        private bool readPrivilege;
        private bool writePrivilege;

        public FileSharedWithUserEventArgs(long fileId, string userLogin, bool readPrivilege, bool writePrivilege)
        {
            this.fileId = fileId;
            this.userLogin = userLogin;
            this.readPrivilege = readPrivilege;
            this.writePrivilege = writePrivilege;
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

        public bool ReadPrivilege
        {
            get
            {
                return this.readPrivilege;
            }
        }

        public bool WritePrivilege
        {
            get
            {
                return this.writePrivilege;
            }
        }
    }
}
