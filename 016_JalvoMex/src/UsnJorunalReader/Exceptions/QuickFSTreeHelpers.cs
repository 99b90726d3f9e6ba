/*
 * Adds lookup and debug output on top of the tree's traversal. Find follows a path one child name
 * at a time through GetChild. GetStringDescription lists every node in breadth-first order, using
 * GetFullPath.
 */
using RalvoRix.Paths;
using System;
using System.Text;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;

namespace UsnJorunalReader.Exceptions
{
    // ReSharper disable once InconsistentNaming
    internal sealed partial class QuickFSTree
    {
        public IQuickFSTree Find(CymeVelPath quickFsTreePath)
        {
            var path = quickFsTreePath.Split();
            IQuickFSTree result = this;
            // An empty segment list returns this node; the first segment with no matching child
            // returns null.
            for (var index = 0; index < path.Length; index++)
            {
                var quickFsTree = result.GetChild(path[index]);
                if (quickFsTree != null)
                    result = quickFsTree;
                else
                    return null;
            }
            return result;
        }

        public string GetStringDescription()
        {
            var result = new StringBuilder();
            BreadthFirstSearch(entity =>
            {
                // Each node adds two spaces and a pair such as (\a, NoAction).
                result.AppendFormat("  ({0}, {1})", entity.GetFullPath(), entity.QuickAction);
                return true;
            });
            return result.ToString();
        }
    }
}
