/*
 * Pairs a file's synchronization status with a flag saying whether it is being processed. Both are
 * set once by the constructor and exposed only through read-only properties.
 */
using System;

namespace JalraNia
{
    [Serializable]
    public struct ExtendedFileStatus : IExtendedFileStatus
    {
        /// <summary>
        /// A default instance of the struct leaves this at the enum's zero value and the flag
        /// false.
        /// </summary>
        private FileSynchronizationStatus _synchronizationStatus;
        private bool _isBeingProcessed;

        public ExtendedFileStatus(FileSynchronizationStatus synchronizationStatus, bool isBeingProcessed)
        {
            _synchronizationStatus = synchronizationStatus;
            _isBeingProcessed = isBeingProcessed;
        }

        public FileSynchronizationStatus SynchronizationStatus
        {
            get { return _synchronizationStatus; }
        }

        public bool IsBeingProcessed
        {
            get { return _isBeingProcessed; }
        }
    }
}
