/*
 * A base for trees of named file-system nodes. Subclasses supply Children, Name, Extra and
 * GetFullPath, and this class builds counting, searching and path lookup on top of Children and
 * GetChild. The base GetChild and the Add methods throw NotSupportedException, so Find and the
 * two-tree search work only in subclasses that override GetChild. QuickAction reads as None and
 * refuses writes unless overridden.
 */
using System;
using System.Collections.Generic;

using RalvoRix.Paths;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;

namespace JalvoMex.PassiveObservers
{
    public abstract class QuickFSTreeBase : IQuickFSTree
    {
        /// <summary>
        /// Visits the whole tree, including this root, and counts each node whose QuickAction is
        /// not None. If no subclass overrides QuickAction, the count is zero.
        /// </summary>
        public Int32 IncludedAmount
        {
            get
            {
                int sum = 0;
                BreadthFirstSearch((x) =>
                                   {
                                       if (x.QuickAction != QuickTreeAction.None)
                                           sum++;
                                       return true;
                                   });
                return sum;
            }
        }

        public Boolean HasAtLeast(int minimumIncludedChildren)
        {
            int counter = 0;
            // Stops the search as soon as the count reaches the minimum. For a minimum of 2 over
            // root(None), A(set), B(None), C(set), the count becomes 2 at C, the search stops and
            // the result is true. A minimum of zero or less returns true after visiting only the
            // root.
            BreadthFirstSearch((x) =>
                               {
                                   if (x.QuickAction != QuickTreeAction.None)
                                       counter++;
                                   if (counter >= minimumIncludedChildren)
                                       return false;
                                   return true;
                               });
            return counter >= minimumIncludedChildren;
        }

        #region IQuickFSTree implementation

        public abstract IEnumerable<IQuickFSTree> Children { get; }

        public virtual QuickTreeAction QuickAction
        {
            get
            {
                return QuickTreeAction.None;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public abstract String Name { get; }

        public abstract Object Extra { get; set; }

        public virtual IQuickFSTree GetChild(String name)
        {
            throw new NotSupportedException();
        }

        public virtual IQuickFSTree AddChild(
            String name,
            QuickTreeAction action = QuickTreeAction.None,
            object extra = null)
        {
            throw new NotSupportedException();
        }

        public virtual void AddUnrootedPath(String path, QuickTreeAction action, Object extra = null)
        {
            throw new NotSupportedException();
        }

        public virtual void AddRootedPath(CymeVelLocalPath path, QuickTreeAction action, Object extra = null)
        {
            throw new NotSupportedException();
        }

        public abstract String GetFullPath(String rootDir = null);

        public void PlainSearch(BreakableQuickTreeSearchAction callback)
        {
            // Visits only the direct children, in the order Children yields them, and stops at the
            // first callback that returns false.
            foreach (var child in Children)
            {
                if (!callback(child))
                    break;
            }
        }

        public void BreadthFirstSearch(BreakableQuickTreeSearchAction callback)
        {
            // Each node is passed to the callback before its children are queued, so a false
            // result ends the whole walk at once. Children are queued through the node's own
            // PlainSearch with a callback that always continues.
            var queue = new Queue<IQuickFSTree>();
            queue.Enqueue(this);
            while (queue.Count != 0)
            {
                var node = queue.Dequeue();
                if (!callback(node))
                    return;
                node.PlainSearch(x => { queue.Enqueue(x);
                                      return true;
                });
            }
        }

        public void BreadthFirstSearch(IQuickFSTree anotherTree, BreakableDoubleQuickTreeSearchAction callback)
        {
            // Walks this tree and pairs each node with the child of the same name under its
            // partner in anotherTree. When no such child exists, the partner is null, and the
            // node's whole subtree then gets null partners. Nodes that exist only in anotherTree
            // are never visited.
            var queue = new Queue<KeyValuePair<IQuickFSTree, IQuickFSTree>>();
            queue.Enqueue(new KeyValuePair<IQuickFSTree, IQuickFSTree>(this, anotherTree));
            while (queue.Count != 0)
            {
                KeyValuePair<IQuickFSTree, IQuickFSTree> node = queue.Dequeue();
                IQuickFSTree leftChild = node.Key;
                IQuickFSTree rightChild = node.Value;
                if (!callback(leftChild, rightChild))
                    return;
                leftChild.PlainSearch(x =>
                                      {
                                          if (rightChild == null
                                              || rightChild.GetChild(x.Name) == null)
                                              queue.Enqueue(new KeyValuePair<IQuickFSTree, IQuickFSTree>(x, null));
                                          else
                                              queue.Enqueue(new KeyValuePair<IQuickFSTree, IQuickFSTree>(
                                                  x, rightChild.GetChild(x.Name)));
                                          return true;
                                      });
            }
        }

        public IQuickFSTree Find(CymeVelPath path)
        {
            // Descends one component at a time through GetChild. For components "a" and "b", the
            // result is GetChild("a").GetChild("b"), or null as soon as either step finds nothing.
            // An empty component list returns this node.
            String[] relPathComponents = path.Split();
            IQuickFSTree traverse = this;
            for (Int32 i = 0; i < relPathComponents.Length; i++)
            {
                IQuickFSTree check = traverse.GetChild(relPathComponents[i]);
                if (check != null)
                {
                    traverse = check;
                }
                else
                {
                    return null;
                }
            }
            return traverse;
        }

        public string GetStringDescription()
        {
            return string.Empty;
        }

        #endregion
    }
}
