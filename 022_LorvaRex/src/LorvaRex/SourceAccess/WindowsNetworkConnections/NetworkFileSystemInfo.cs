/*
 * Base type for SMB file and directory entries. The constructor fills the fields from a
 * FileSystemInfo snapshot and stores the SMB path. A connection is attached afterwards through
 * SetConnection. Refresh asks that connection for current info and re-initialises the entry from
 * it.
 */
using System;
using System.IO;
using RalvoRix.Paths.LocalPaths;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using LorvaRex.SourceAccess.Abstract;

namespace LorvaRex.SourceAccess.WindowsNetworkConnections
{
    [Serializable]
    internal class NetworkFileSystemInfo : AbstractFileInfo
    {
        protected SmbSourceConnection _connection;

        public NetworkFileSystemInfo(SmbLocalPath connectionName, FileSystemInfo raw, LocalElementStatus status)
        {
            InitFromRaw(raw, status);
            _localPath = connectionName;
        }

        internal void SetConnection(SmbSourceConnection connection)
        {
            this._connection = connection;
        }

        internal SmbSourceConnection GetConnection()
        {
            return _connection;
        }

        public override void Refresh()
        {
            IFSInfo updatedInfo = _connection.GetInfo(this._localPath);

            if (updatedInfo == null)
            {
                // A null lookup means the entry no longer exists. Only a Directory status throws
                // the directory exception; every other status is reported as a missing file.
                if (Status != LocalElementStatus.Directory) // File Not Exists
                    throw new FileMissingException(_localPath);
                throw new DirectoryMissingException(_localPath);
            }

            this.InitFromIFSInfo(updatedInfo);
        }
    }
}
