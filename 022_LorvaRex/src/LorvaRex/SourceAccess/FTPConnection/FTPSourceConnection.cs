/*
 * Presents entries of an FTP listing as IFSInfo objects. FTPFSInfo copies an FTPRawInfo into the
 * base-class fields at construction, taking the modification time as a separate argument.
 * FTPDirectoryInfo adds directory queries that forward to the ISourceConnection with the entry's
 * local path. FTPRawInfo holds a name, directory flag, modification time and length behind public
 * getters and private setters.
 */
using System;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using RalvoRix.Paths;
using JalraNia.DataElements;
using System.IO;

namespace LorvaRex.SourceAccess.FTPConnection
{
    [Serializable]
    internal sealed partial class FTPDirectoryInfo : FTPFSInfo, JalraNia.FunctionalSubsystems.WorkingCopies.IFSDirectoryInfo
    {
        /// <summary>
        /// Each access queries the connection again; nothing is cached.
        /// </summary>
        public bool IsEmpty
        {
            get { return _connection.IsEmpty(_localPath); }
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

    [Serializable]
    internal class FTPFSInfo : LorvaRex.SourceAccess.Abstract.AbstractFileInfo
    {
        protected ISourceConnection _connection;

        public FTPFSInfo(IBardLocalPath localPath, FTPRawInfo rawInfo, DateTime lastModTime, ISourceConnection connection)
        {
            _connection = connection;
            _localPath = localPath;
            InitFromRawInfo(rawInfo, lastModTime);


        }

        protected void InitFromRawInfo(FTPRawInfo rinfo, DateTime modTime)
        {
            _name = rinfo.GetName();
            _fullPath = _localPath.FullPath;

            // A directory gets status Incompatible and a file gets Exist.
            _status = rinfo.GetIsDirectory() ? LocalElementStatus.Incompatible : LocalElementStatus.Exist;
               
            // The modTime argument is used here, not the time stored in rinfo.
            _lastWriteTime = modTime;
            // The raw info carries no access or creation time, so both are set to
            // DateTime.MinValue.
            _lastAccessTime = DateTime.MinValue;
            _creationTime = DateTime.MinValue;
            _attrs = rinfo.GetIsDirectory() ? System.IO.FileAttributes.Directory : System.IO.FileAttributes.Normal;
            _length = rinfo.GetLength();
        }

        /// <summary>
        /// Does nothing, so the values stay as they were at construction.
        /// </summary>
        public override void Refresh()
        {
        }

    }
    /// <summary>
    /// Inner representation of FTP file system directory element entry.
    /// </summary>
    [Serializable]
    sealed internal partial class FTPRawInfo
    {
        string _name;
        bool _isDirectory;
        DateTime _lastModTime;
        long _length;

        public string GetName() { return _name; }
        private void SetName(string value) { _name = value; }
        public bool GetIsDirectory() { return _isDirectory; }
        private void SetIsDirectory(bool value) { _isDirectory = value; }
        public DateTime GetLastWriteTime() { return _lastModTime; }
        private void SetLastWriteTime(DateTime value) { _lastModTime = value; }
        public long GetLength() { return _length; }
        private void SetLength(long value) { _length = value; }
    }
}
