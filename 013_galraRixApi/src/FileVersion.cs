using System;
using System.Runtime.InteropServices;

namespace galraRix.Api
{
    /// <summary>
    /// One version of a version-controlled file, as the service lists it.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Guid("59DD4E15-F1A8-4424-82FD-98E93BADE8A6")]
    public class FileVersion : IFileVersion
    {
        private readonly long _id;
        private readonly bool _isMainVersion;
        private readonly long _size;
        private readonly DateTime _serverCreationDate;
        private readonly DateTime _localModificationDate;

        public FileVersion(long id, bool isMainVersion, long size, DateTime serverCreationDate, DateTime localModificationDate)
        {
            _id = id;
            _isMainVersion = isMainVersion;
            _size = size;
            _serverCreationDate = serverCreationDate;
            _localModificationDate = localModificationDate;
        }

        public long Id { get { return _id; } }

        public long Size { get { return _size; } }

        public DateTime LocalModificationDate { get { return _localModificationDate; } }

        public DateTime ServerCreationDate { get { return _serverCreationDate; } }

        public bool IsMainVersion { get { return _isMainVersion; } }
    }
}
