/*
 * Shows the cache's handle-node tree and debug text on the tester's form controls. A caller passes
 * in the shared root node and its lock through SetRootNode, which must happen before the tree or
 * the reference counts are read. DebugToTree copies the node hierarchy into WinForms nodes while
 * holding that lock, then displays the copy on the control's own thread. DebugToText and
 * ReservationDebugInfo append lines to the message box in the same way.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using JalraNia;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic.GUI;

namespace CFS.Facades
{
    public class FileSystemHandlesManagerTester
    {

        /// <summary>
        /// False when no tester or no cache view was given; every output method then returns at
        /// once.
        /// </summary>
        private bool _testerAvailable;
        private TreeView _cacheTree;
        private TextBox _messageBox;

        private FileSystemHandlesManagerNode _rootNode;
        /// <summary>
        /// Lock shared with the owner of the root node; it is held while subNodes and
        /// referenceAmount are read.
        /// </summary>
        private object _rootNodeLock;

        /// <summary>
        /// Numbers each displayed tree snapshot; it changes only on the UI thread, inside
        /// DebugToTree's delegate.
        /// </summary>
        private int _counter;


        /// <summary>
        /// Primary constructor.
        /// </summary>
        /// <param name="tester"></param>
        public FileSystemHandlesManagerTester(ICFSTester tester)
        {
            if (tester == null || tester.CacheView == null)
            {
                this._testerAvailable = false;
                return;
            }
            else
            {
                this._testerAvailable = true;
                this._messageBox = tester.MessageBox;
                this._cacheTree = tester.CacheView;
            }
        }


        public void SetRootNode(FileSystemHandlesManagerNode rootNode, object rootNodeLock)
        {
            this._rootNode = rootNode;
            this._rootNodeLock = rootNodeLock;
        }


        /// <summary>
        /// Puts the cache tree status to the CacheView of ICFSTester
        /// </summary>
        [Conditional("DEBUG")]
        public void DebugToTree()
        {
            if (!_testerAvailable)
            {
                return;
            }

            TreeNode resultTreeRootNode = new TreeNode();
            // The detached copy is built under the lock, so the later UI update needs no lock.
            lock (this._rootNodeLock)
            {
                this.PopulateTreeNode(this._cacheTree, resultTreeRootNode, this._rootNode, 0);
            }
            // The tree is built even when the form is hidden; only the display step is skipped.
            if (!(this._cacheTree.Parent != null && this._cacheTree.Parent.Visible))
            {
                return;
            }
            // Invoke runs the delegate on the thread that created the control and waits for it to
            // finish.
            this._cacheTree.Invoke((Action)delegate()
            {
                this._messageBox.Text += "Tree cache status obtained [" + this._counter + "]" + "\r\n";
                this._messageBox.Focus();
                this._messageBox.SelectionStart = this._messageBox.Text.Length;
                this._messageBox.ScrollToCaret();
                this._cacheTree.Nodes.Clear();
                // The placeholder root holds one child, the RootDir node made by PopulateTreeNode,
                // and that child is what gets shown.
                this._cacheTree.Nodes.Add(resultTreeRootNode.Nodes[0]);
                this._cacheTree.ExpandAll();
                this._counter++;
            });
        }


        /// <summary>
        /// Puts debug messages to the MessageBox of ICFSTester
        /// </summary>
        /// <param name="debugText"></param>
        public void DebugToText(string debugText)
        {
            if (!this._testerAvailable)
            {
                return;
            }
            if (!(this._cacheTree.Parent != null && this._cacheTree.Parent.Visible))
            {
                return;
            }
            this._messageBox.Invoke((Action)delegate()
            {
                this._messageBox.Text += debugText + "\r\n";
                this._messageBox.Focus();
                this._messageBox.SelectionStart = this._messageBox.Text.Length;
                this._messageBox.ScrollToCaret();
            });
        }

        private void PopulateTreeNode(TreeView unusedParameter, TreeNode parentTreeNode, FileSystemHandlesManagerNode fsObject, uint internalId)
        {
            ulong k;
            // Each node is labelled by its key in the parent's subNodes. For example, key 5 with
            // referenceAmount 2 becomes the red text "5 (IN USE: 2)".
            TreeNode t = new TreeNode(internalId.ToString());
            if (internalId == 0)
            {
                t.Text = "RootDir";
            }
            parentTreeNode.Nodes.Add(t);
            if (fsObject.referenceAmount > 0)
            {
                t.ForeColor = System.Drawing.Color.Red;
                t.Text += " (IN USE: " + fsObject.referenceAmount.ToString() + ")";
            }
            foreach (ulong key in fsObject.subNodes.Keys)
            {
                k = key;
                PopulateTreeNode(unusedParameter, t, fsObject.subNodes[k], (uint)k);
            }
        }


        /// <summary>
        /// Walks from the root down the ids of idPath and returns each visited node's reference
        /// count, not counting the root. For path [3, 7], the result holds the count of child 3 of
        /// the root, then the count of child 7 of that node.
        /// </summary>
        public int[] GetReferenceAmountList(InternalPath idPath)
        {
            FileSystemHandlesManagerNode current = null;
            int[] result = new int[idPath.IdPath.Count];
            lock (this._rootNodeLock)
            {
                current = this._rootNode;
                int i = 0;
                foreach (ulong intId in idPath.IdPath)
                {
                    current = current.subNodes[intId];
                    result[i] = current.referenceAmount;
                    i++;
                }
            }
            return result;
        }


        /// <summary>
        /// Writes one line: the path, its reference counts each followed by ", ", then both
        /// components of the reference.
        /// </summary>
        public void ReservationDebugInfo(InternalPath idPath, IFileSystemHandleReference refBase)
        {
            int[] refAmountList = this.GetReferenceAmountList(idPath);
            string is_ = string.Empty;
            int i;
            for (i = 0; i < refAmountList.Length; i++)
            {
                is_ += refAmountList[i].ToString() + ", ";
            }
            is_ += "]";

            this.DebugToText(idPath.ToString()
                             + " - "
                             + is_
                             + " - "
                             + refBase.InternalComponent.ToString()
                             + " - "
                             + refBase.WindowComponent.ToString());
        }
    }
}
