/*
 * Answers questions about one file-system element, chosen by assigning IdPath. The setter asks the
 * user-queries facade for a handle to that path, then reads the element through that handle. Every
 * check then reads the cached handle or element, so those fields stay null until IdPath has been
 * set.
 */
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;

namespace selriFen.Commands
{
    public class StateCheckerForCommands
    {
        private readonly IUserQueriesFacade _userQueriesFacade;

        private InternalPath _idPath;
        private IFileSystemHandle _sysHandle;
        private IFileSystemElement _sysElem;

        public StateCheckerForCommands(IUserQueriesFacade userQueriesFacade)
        {
            _userQueriesFacade = userQueriesFacade;
        }

        public bool IsFolderNotEmpty()
        {
            var dir = _sysHandle.GetContents();
            // A folder counts as not empty if it holds at least one file or one subdirectory; for
            // example, 0 files and 2 subdirectories returns true.
            bool isNotEmpty = dir.Files.Count > 0 || dir.Subdirectories.Count > 0;
            return isNotEmpty;
        }

        public bool IsFolder()
        {
            return IsFolder(_sysElem);
        }
        private static bool IsFolder(IFileSystemElement elem)
        {
            return elem is IDirectory;
        }

        public bool IsSynchronized()
        {
            return IsSynchronized(_sysElem);
        }
        private static bool IsSynchronized(IFileSystemElement elem)
        {
            return elem.IsSynchronized;
        }

        public InternalPath IdPath
        {
            get { return _idPath; }
            set
            {
                // The handle must be obtained before the element, because the element is read
                // through it; each assignment replaces both.
                _idPath = value;
                _sysHandle = _userQueriesFacade.ObtainFileSystemHandle(_idPath);
                _sysElem = _sysHandle.GetElement();
            }
        }
        
        /// <summary>
        /// Please note that you'd have to dispose of it on your own after usage.
        /// </summary>
        public IFileSystemHandle SysHandle
        {
            get { return _sysHandle; } 
        }
        public IFileSystemElement SysElem
        {
            get { return _sysElem; }
        }
    }
}
