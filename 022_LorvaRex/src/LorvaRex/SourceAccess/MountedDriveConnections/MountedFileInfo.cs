/*
 * Holds metadata for a file on a mounted drive, loaded by the inherited InitFromRaw. It keeps the
 * owning connection so Refresh and the directory subclass can query the disk again.
 */
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using LorvaRex.SourceAccess.Abstract;

namespace LorvaRex.SourceAccess.MountedDriveConnections
{
    [System.Serializable]
    internal class MountedFileInfo : AbstractFileInfo
    {
        protected MountedDriveConnection _connection;

        public MountedFileInfo(CymeVelLocalPath path, LocalElementStatus fileStatus, System.IO.FileSystemInfo fileInfo, MountedDriveConnection connection)
            : base()
        {
            _connection = connection;
            _localPath = path;
            InitFromRaw(fileInfo, fileStatus);
        }
        /// <summary>
        /// When the element no longer exists, only _status is updated and the earlier metadata
        /// stays.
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
    }
}
