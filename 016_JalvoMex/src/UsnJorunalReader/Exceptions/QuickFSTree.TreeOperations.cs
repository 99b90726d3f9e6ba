/*
 * Gives the tree node its accessors for name, action and payload, and adds traversal and
 * insertion. Children live in a list that fixes the traversal order and in a name-keyed dictionary
 * used for lookup, and AddChild fills both. Path insertion walks or creates one child per path
 * element and sets the action only on the last node. The breadth-first searches call PlainSearch
 * on each dequeued node to queue its children. Counting, path building and the two-tree walk all
 * use these searches, and a callback that returns false ends the walk.
 */
using System;
using RalvoRix.Paths;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using System.Collections.Generic;
using System.IO;
using System.Text;
using JalvoMex;

namespace UsnJorunalReader.Exceptions
{
    // ReSharper disable once InconsistentNaming
    internal sealed partial class QuickFSTree : IQuickFSTree
    {
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Only _name changes here. The parent's name index is left alone, so GetChild keeps
        /// finding this node under the key that AddChild stored.
        /// </summary>
        public void SetName(string value)
        {
            _name = value;
        }

        public QuickTreeAction QuickAction
        {
            get
            {
                // The backing field is a plain int, which is the form that gets serialized.
                // Enum.ToObject turns it back into the enum without checking that the value is
                // defined.
                return (QuickTreeAction)Enum.ToObject(typeof(QuickTreeAction), _quickAction);
            }
            set
            {
                _quickAction = (int)value;
            }
        }

        public IEnumerable<QuickFSTree> GetChildren()
        {
            // Returns the live list, not a copy, so callers see children added later.
            return _children;
        }

        public int IncludedAmount
        {
            get
            {
                // Counts this node and each descendant whose action is not NoAction. The callback
                // always returns true, so the whole tree is walked.
                var amount = 0;
                BreadthFirstSearch(entity =>
                {
                    if (entity.QuickAction != QuickTreeAction.NoAction)
                        amount++;
                    return true;
                });
                return amount;
            }
        }

        /// Any desired object
        public object Extra
        {
            // ReSharper disable once InconsistentNaming
            get
            {
                return _extra;
            }
            set
            {
                _extra = value;
            }
        }

        public void PlainSearch(BreakableQuickTreeSearchAction searchAction)
        {
            // Visits only the direct children, in insertion order, and stops at the first child
            // for which the callback returns false.
            IQuickFSTree current=null;
            foreach (var child in _children)
            {
                current = child;
                if (!searchAction(current)) break;
            }
        }

        public void BreadthFirstSearch(BreakableQuickTreeSearchAction searchAction)
        {
            var queue = new Queue<IQuickFSTree>();
            queue.Enqueue(this);
            // The enqueuing callback is built on the first pass and reused for every node, since
            // it only captures the queue.
            BreakableQuickTreeSearchAction searchAllChildrenAction = null;
            while (queue.Count != 0)
            {
                var entity = queue.Dequeue();
                // A false result ends the whole search, not just the current branch. The visit
                // order is the root, then its children, then the grandchildren.
                if (!searchAction(entity)) return;
                if (searchAllChildrenAction == null)
                    searchAllChildrenAction = entity2 =>
                    {
                        queue.Enqueue(entity2);
                        return true;
                    };
                entity.PlainSearch(searchAllChildrenAction);
            }
        }

        public void BreadthFirstSearch(IQuickFSTree secondTree, 
                                       BreakableDoubleQuickTreeSearchAction searchAction)
        {
            // Walks the first tree breadth-first and pairs each node with the same-named node of
            // the second tree, or with null when there is no such node.
            var queue = new Queue<KeyValuePair<IQuickFSTree, IQuickFSTree>>();
            queue.Enqueue(new KeyValuePair<IQuickFSTree, IQuickFSTree>(this, secondTree));
            while (queue.Count != 0)
            {
                var item = queue.Dequeue();
                var sourceEntity = item.Key;
                var destinationEntity = item.Value;
                if (!searchAction(sourceEntity, destinationEntity)) return;
                sourceEntity.PlainSearch(target =>
                {
                    // Once a pair has a null destination, all its descendants are paired with null
                    // too. Nodes that exist only in the second tree are never visited.
                    if (destinationEntity == null || destinationEntity.GetChild(target.Name) == null)
                        queue.Enqueue(new KeyValuePair<IQuickFSTree, IQuickFSTree>(target, null));//If destinationEntity is null then the right entity is not checked (can't be)
                    else
                        queue.Enqueue(new KeyValuePair<IQuickFSTree, IQuickFSTree>(target, destinationEntity.GetChild(target.Name)));
                    return true;
                });
            }
        }

        public IQuickFSTree AddChildByName(string name)
        {
            return AddChild(name, QuickTreeAction.NoAction, null);
        }

        public IQuickFSTree AddChild(string name, QuickTreeAction quickAction, object extra = null)
        {
            var res = new QuickFSTree(name, this, quickAction, extra);
            _children.Add(res);
            // A name already used by a sibling makes Dictionary.Add throw ArgumentException.
            _childrenDirectionalIndex.Add(name, res);
            return res;
        }

        public IQuickFSTree GetChild(string childName)
        {
            // Returns null instead of throwing when the name is absent. The lookup uses the
            // dictionary's default string comparer, so it is case-sensitive.
            if (_childrenDirectionalIndex.ContainsKey(childName))
                return _childrenDirectionalIndex[childName];
            return null;
        }

        private void AddFullPath(string[] pathElements, QuickTreeAction quickAction, int startElement, object extra)
        {
            // Reuses existing nodes and creates missing ones with NoAction, so only the final node
            // gets quickAction. For example, elements [x, a, b] from start 1 make sure a and a/b
            // exist and mark b. If startElement is past the end, this node itself is marked.
            IQuickFSTree current = this;
            for (var pathElementIndex = startElement; pathElementIndex < pathElements.Length; pathElementIndex++)
            {
                var pathElement = pathElements[pathElementIndex];
                var alreadyExisting = current.GetChild(pathElement);
                current = alreadyExisting == null ? current.AddChild(pathElement, QuickTreeAction.NoAction, null) : alreadyExisting;
            }
            current.QuickAction = quickAction;
            // A null extra leaves any payload already on the node unchanged.
            if (extra != null)
                current.Extra = extra;
        }

        public void AddUnrootedPath(string path, QuickTreeAction quickAction, object extra = null)
        {
            // A path that ends in '/' is skipped and nothing is added.
            if (path.EndsWith("/"))
                return;
            var pathElements = path.Split(new[] { Path.DirectorySeparatorChar });
            // Element 0 is always skipped. With a backslash separator, \a\b splits into an empty
            // piece, a and b, so the empty leading piece is dropped.
            AddFullPath(pathElements, quickAction, 1, extra);
        }

        public void AddRootedPath(CymeVelLocalPath path, QuickTreeAction quickAction, object extra = null)
        {
            if (path.FullPath.EndsWith("/"))
                return;
            var pathElements = path.PathElements;
            // Uses every element from index 0, unlike the unrooted form.
            AddFullPath(pathElements, quickAction, 0, extra);
        }

        public bool HasAtLeast(int amount)
        {
            var count = 0;
            BreadthFirstSearch(entity =>
            {
                if (entity.QuickAction != QuickTreeAction.NoAction)
                    count++;
                // Ends the search as soon as the count reaches amount. For example, amount 2 with
                // three marked nodes returns true after the second one. An amount of 0 or less
                // stops after the root and returns true.
                if (count >= amount) return false;
                return true;
            });
            return count >= amount;
        }

        public string GetFullPath(string initialContents = null)
        {
            var fileName = new StringBuilder();
            if (initialContents != null)
                fileName.Append(initialContents);
            // The explorer is declared null first so the lambda can call itself. It recurses up to
            // the root before appending, so names come out root first.
            Action<QuickFSTree> indexExplorer = null;
            // ReSharper disable once SuggestUseVarKeywordEvident
            indexExplorer = (_quickFsTree) =>
            {
                if (_quickFsTree._parent != null)
                    indexExplorer(_quickFsTree._parent);
                // A node with an empty name, such as a default root, adds nothing. For example,
                // root "" → a → b gives separator, a, separator, b, after initialContents when
                // that is given.
                if (_quickFsTree.Name != string.Empty)
                {
                    fileName.Append(Path.DirectorySeparatorChar);
                    fileName.Append(_quickFsTree.Name);
                }
            };
            indexExplorer(this);
            return fileName.ToString();
        }
    }
}
