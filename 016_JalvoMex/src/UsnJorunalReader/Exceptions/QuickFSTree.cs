/*
 * Holds the node's state and its two constructors: a plain one that links a node to its parent,
 * and the ISerializable constructor, which reads the stored entries by name. Only the name,
 * children, action and payload are stored. The parent link and the name index are NonSerialized
 * and are rebuilt by the OnDeserialized handler. Old data with no action entry gets its action
 * from a legacy close flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using JalvoMex;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;

namespace UsnJorunalReader.Exceptions
{
    [Serializable]
    // ReSharper disable once InconsistentNaming
    internal sealed partial class QuickFSTree : IQuickFSTree, ISerializable
    {
        /// <summary>
        /// Empty by default; GetFullPath adds no path segment for an empty name.
        /// </summary>
        private string _name = string.Empty;
        private int _quickAction;
        private List<QuickFSTree> _children = new List<QuickFSTree>();

        private object _extra;

        /// <summary>
        /// Not stored. OnDeserialized sets it on each child, so the root of a deserialized tree
        /// keeps a null parent.
        /// </summary>
        [NonSerialized]
        // ReSharper disable once InconsistentNaming

        private QuickFSTree _parent;

        [NonSerialized]
        private readonly Dictionary<string, QuickFSTree> _childrenDirectionalIndex = new Dictionary<string, QuickFSTree>();

        public QuickFSTree()
        {
        }

        /// <summary>
        /// Does not add the node to the parent's children; AddChild does that.
        /// </summary>
        public QuickFSTree(string entityName, QuickFSTree quickFsTreeParent, QuickTreeAction quickAction = QuickTreeAction.NoAction, object extra = null)
        {
            _name = entityName;
            _quickAction = (int)quickAction;
            _parent = quickFsTreeParent;
            _extra = extra;
        }

        public QuickFSTree(SerializationInfo serializationInfo, StreamingContext streamingContext)
        {
            // The version stays 1 unless a _quickAction entry is read. Entries with any other name
            // are ignored.
            var version = 1;
            var operationAskedToClose = false; //Used by Version<2
            foreach (var dataArea in serializationInfo)
            {
                switch (dataArea.Name)
                {
                    case "_operationAskedToClose":
                        operationAskedToClose = (bool)dataArea.Value;
                        break;

                    case nameof(_name):
                        _name = (string)dataArea.Value;
                        break;

                    // The children are only stored here. Parent links and the name index are
                    // filled in by OnDeserialized, after the whole graph has been read.
                    case nameof(_children):
                        _children = (List<QuickFSTree>)dataArea.Value;
                        break;

                    case nameof(_extra):
                        _extra = dataArea.Value;
                        break;

                    case nameof(_quickAction):
                        _quickAction = (int)dataArea.Value;
                        version = 2;
                        break;
                }
            }
            if (version == 1)
            {
                // For legacy data the close flag decides the action: 0 when the flag was set,
                // otherwise 1.
                _quickAction = operationAskedToClose ? 0 : 1;
            }
        }
    }
}
