/*
 * Exposes a network directory's subdirectories, files and emptiness by passing its stored path to
 * the SMB connection held by the base class, so SetConnection must have been called before any of
 * these members are used.
 */
using System;
using RalvoRix.Paths.LocalPaths;
using JalraNia.FunctionalSubsystems.WorkingCopies;

namespace LorvaRex.SourceAccess.WindowsNetworkConnections
{
    [Serializable]
    internal sealed partial class NetworkDirectoryInfo : NetworkFileSystemInfo, IFSDirectoryInfo
    {
        public IFSDirectoryInfo[] GetDirectories()
        {
            return _connection.GetDirectories(_localPath);
        }

        public IFSInfo[] GetFiles()
        {
            return _connection.GetFiles(_localPath);
        }

        public bool IsEmpty
        {
            get
            {
                return _connection.IsEmpty(_localPath);
            }
        }
    }
}
