/*
 * Exposes a directory on a mounted drive by forwarding emptiness checks and child listings to the
 * MountedDriveConnection held in _connection, so each call reads the disk afresh.
 */
using JalraNia.FunctionalSubsystems.WorkingCopies;

namespace LorvaRex.SourceAccess.MountedDriveConnections
{
    [System.Serializable]
    internal sealed partial class MountedDirectoryInfo : MountedFileInfo, IFSDirectoryInfo, IFSInfo
    {
        public bool IsEmpty
        {
            get
            {
                return _connection.IsEmpty(_localPath);
            }
        }

        /// <summary>
        /// Re-reads the status first; when the element is gone only _status changes and the earlier
        /// metadata is kept.
        /// </summary>
        public override void Refresh()
        {
            _status = _connection.GetStatus(_localPath);
            if (_status != LocalElementStatus.FolderUnexists)
            {
                var fileInfo = new System.IO.FileInfo(_fullPath);
                InitFromRaw(fileInfo, _status);
            }
        }

        public IFSDirectoryInfo[] GetDirectories()
        {
            return _connection.GetDirectories(_localPath);
        }

        public IFSInfo[] GetFiles()
        {
            return _connection.GetFiles(_localPath);
        }
    }
}
