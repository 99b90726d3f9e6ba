/*
 * Serializable group of children under one parent folder, with the folder named by its
 * InternalPath. There are two shapes: the single-file form, whose child list holds only the id 0
 * and whose SingleFile is true, and the list form, which wraps the caller's list and sets
 * SingleFile to false. The private setters are called only from the constructors. ChildrenIds
 * returns the list itself, though, so callers can still change its items.
 */
namespace JalraNia.HighLevelLogic
{
    using System;
    using System.Collections.Generic;
    using JalraNia.FunctionalSubsystems.CachedFileSystem;

    [Serializable]
    public class FolderChildrenIdsGroup
    {
        private InternalPath _parentFolderIdPath;
        private List<ulong> _childrenId;
        private bool _singleFile;

        /// <summary>
        /// Single-file form: the child list is the placeholder [0] and SingleFile is true.
        /// </summary>
        public FolderChildrenIdsGroup(InternalPath idPath)
        {
            SetParentFolderIdPath(idPath);
            SetChildrenIds(new List<ulong>());
            ChildrenIds.Add(0);
            SetSingleFile(true);
        }

        /// <summary>
        /// A group of the given children of one folder (019's shell delete and move requests).
        /// </summary>
        public FolderChildrenIdsGroup(InternalPath idPath, List<ulong> childrenIds)
        {
            SetParentFolderIdPath(idPath);
            // Stores the caller's list reference, not a copy, so later changes the caller makes
            // show through ChildrenIds.
            SetChildrenIds(childrenIds);
            SetSingleFile(false);
        }

        public InternalPath ParentFolderIdPath
        {
            get
            {
                return _parentFolderIdPath;
            }
        }

        private void SetParentFolderIdPath(InternalPath value)
        {
            _parentFolderIdPath = value;
        }

        public List<ulong> ChildrenIds
        {
            get 
            {
                return _childrenId;
            }
        }

        private void SetChildrenIds(List<ulong> value)
        {
            _childrenId = value;
        }

        public bool SingleFile
        {
            get
            { 
                return _singleFile;
            }
        }

        private void SetSingleFile(bool value)
        {
            _singleFile = value;
        }  
    }
}
