using System;
using System.Runtime.InteropServices;

namespace galraRix.Api
{
    #region EventArgs Related Types

    /// <summary>
    /// Serializable so that progress data can be passed by value across the remoting boundary to
    /// listeners.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Guid("978BF425-3177-4499-BDC8-853B6218691D")]
    public class TransferModifiedEventArgs
    {
        /// <summary>
        /// A plain mutable holder. The setters do no validation, so Percentage and State take
        /// whatever the sender assigns.
        /// </summary>
        private string _localPath;

        /// <summary>
        /// Local location of transfered file/folder.
        ///</summary>
        public string LocalPath
        {
            get { return _localPath; }
            set { _localPath = value; }
        }

        private string _remotePath;

        /// <summary>
        /// Remote path of transfered file/folder.
        /// </summary>
        public string RemotePath
        {
            get { return _remotePath; }
            set { _remotePath = value; }
        }

        private string _error;

        /// <summary>
        /// Description of last error occured. Will be null if no error occured.
        /// </summary>
        public string Error
        {
            get { return _error; }
            set { _error = value; }
        }

        private TransferState _state;

        /// <summary>
        /// State of transfer (not for file/folder only whole operation).
        /// </summary>
        public TransferState State
        {
            get { return _state; }
            set { _state = value; }
        }

        private int _percentage;

        /// <summary>
        /// Percentage of transfer.
        /// </summary>
        public int Percentage
        {
            get { return _percentage; }
            set { _percentage = value; }
        }
    }

    #endregion
}
