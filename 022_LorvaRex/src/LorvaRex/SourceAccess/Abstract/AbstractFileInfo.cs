/*
 * Holds a snapshot of one file-system element's metadata in protected fields and exposes it
 * through read-only properties. Subclasses fill the fields, either from a System.IO.FileSystemInfo
 * through InitFromRaw or by copying another IFSInfo through InitFromIFSInfo. They also supply
 * Refresh. Nothing in this base class changes the values after initialization.
 */
using System;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using RalvoRix.Paths;

namespace LorvaRex.SourceAccess.Abstract
{
    [Serializable]
    public abstract class AbstractFileInfo : IFSInfo
    {
        protected string _name;
        protected string _fullPath;

        protected DateTime _lastWriteTime;
        protected DateTime _lastAccessTime;
        protected DateTime _creationTime;

        protected System.IO.FileAttributes _attrs;
        protected LocalElementStatus _status;

        protected long _length;

        protected IBardLocalPath _localPath;

        public string Name
        {
            get { return _name; }
        }

        public System.IO.FileAttributes Attributes
        {
            get { return _attrs; }
        }

        public LocalElementStatus Status
        {
            get { return _status; }
        }

        public DateTime LastWriteTime
        {
            get { return _lastWriteTime; }
        }

        public DateTime LastAccessTime
        {
            get { return _lastAccessTime; }
        }

        public DateTime CreationTime
        {
            get { return _creationTime; }
        }

        public long Length
        {
            get { return _length; }
        }

        public RalvoRix.Paths.IBardLocalPath LocalPath
        {
            get { return _localPath; }
        }


        protected void InitFromRaw(System.IO.FileSystemInfo info, LocalElementStatus status)
        {
            _name = info.Name;
            _fullPath = info.FullName;
            _status = status;
            _lastWriteTime = info.LastWriteTime;
            _lastAccessTime = info.LastAccessTime;
            _creationTime = info.CreationTime;
            _attrs = info.Attributes;
            // Length is read only when the status is Exist, and then info is cast to FileInfo, so
            // a DirectoryInfo passed with Exist throws InvalidCastException. For any other status,
            // such as a missing element, the length is 0.
            _length = status == LocalElementStatus.Exist ? ((System.IO.FileInfo)info).Length : 0;
        }

        /// <summary>
        /// Copies every metadata value except _fullPath and _localPath, which keep whatever values
        /// they held before the call.
        /// </summary>
        protected void InitFromIFSInfo(IFSInfo info)
        {
            _name = info.Name;
            _status = info.Status;
            _lastWriteTime = info.LastWriteTime;
            _lastAccessTime = info.LastAccessTime;
            _creationTime = info.CreationTime;
            _attrs = info.Attributes;
            _length = info.Length;
        }
        
        public abstract void Refresh();
    }
}
