using System;
using System.Collections.Generic;

namespace JalraNia.FunctionalSubsystems.CachedFileSystem
{
    /// <summary>
    /// The folders whose contents changed in a refresh.
    /// </summary>
    public class FolderRefreshedEventArgs : EventArgs
    {
        private readonly List<InternalPath> _foldersChanged = new List<InternalPath>();

        public ICollection<InternalPath> FoldersChanged
        {
            get { return _foldersChanged; }
        }
    }
}
