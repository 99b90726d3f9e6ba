using System;
using RalvoRix.Paths;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksRestore;
using System.IO;



namespace LorvaRex.TransferTasksResore
    {
    #region UpdateTransferTaskRecoveryInfo

    ///<summary>
    /// Describes an uploading task that were read from file and contained new names for starting synchronozation. It has generals informaton and independent from file properies
    ///</summary>
    [Serializable]
    [CrashRecoveryCycle(RecoveryCycleTypes = CrashRecoveryCycleType.PredefinedRecovery | CrashRecoveryCycleType.BackgroundRecovery)]
    public class UpdateTransferTaskRecoveryInfo : ICrashRecoveryInfo, ITempFileRecoveryInfo, IUpdateTransferTaskRecoveryInfo
        {
        #region Variables

        /// <summary>
        /// Temporary file written during the update; it is always deleted during recovery, with the
        /// download's partial file beside it.
        /// </summary>
        private IBardLocalPath _tmpPath;
        private IBardLocalPath _localPath;

        /// <summary>
        /// When true, LocalPath did not exist before this update, so a leftover file at that path
        /// is partial and gets removed.
        /// </summary>
        private bool _isFirstUpdate;

        #endregion

        public UpdateTransferTaskRecoveryInfo(IBardLocalPath tmpPath, IBardLocalPath localPath, bool isFirstUpdate)
            {
            TmpPath = tmpPath;
            LocalPath = localPath;
            IsFirstUpdate = isFirstUpdate;
            }

        #region Public properties

        public IBardLocalPath TmpPath
            {
            get
                {
                return _tmpPath;
                }
            private set
                {
                _tmpPath = value;
                }
            }

        public IBardLocalPath LocalPath
            {
            get
                {
                return _localPath;
                }
            private set
                {
                _localPath = value;
                }
            }

        public bool IsFirstUpdate
            {
            get
                {
                return _isFirstUpdate;
                }
            private set
                {
                _isFirstUpdate = value;
                }
            }
        #endregion

        #region Public methods

        /// <summary>
        /// Recover current variable
        /// </summary>
        /// <param name="crashRecoveryHandle"></param>
        /// <returns>value specifying required behaviour further</returns>
        public BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecoveryHandle)
            {
            // On a first update the local file is only a partial result, so it is deleted as well
            // as the temp file.
            if (IsFirstUpdate)
                {
                Delete(LocalPath);
                }
            Delete(TmpPath);
            Delete(TmpPath.GetParent().Combine(TmpPath.GetFileName() + FileDownloadRemoteAction.PartialFileSuffix));
            // Remove tells the recovery cycle to drop this record. Recovery is one cleanup pass
            // and nothing is queued again.
            return BehaviourAfterRecovery.Remove;
            }
        #endregion

        #region Private methods

        /// <summary>
        /// A missing file is not an error, so running recovery again after a second crash still
        /// works. Delete can still throw on locked or read-only files.
        /// </summary>
        public void Delete(IBardLocalPath path)
            {
            FileInfo info = new FileInfo(path.FullPath);
            if (info.Exists)
                {
                info.Delete();
                }
            }
        #endregion

        #region Implementation of IDisposable

        public void Dispose()
            {
            }
        #endregion
        }
    #endregion
}
