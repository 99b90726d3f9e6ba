/*
 * Describes a tree of named path components. Each node carries a QuickTreeAction, an optional
 * Extra object and a count of included entries. Paths are added as unrooted strings or as rooted
 * local paths. The tree can be walked plainly, breadth-first, or breadth-first in step with a
 * second tree, each time with a caller-supplied callback. Find looks up a node by path.
 */
using System;
using RalvoRix.Paths;
using UTILS = global::Utils;

namespace JalraNia.HighLevelLogic.BGSynchronizationManagement
{
	public delegate void QuickTreeSearchAction(IQuickFSTree child);

	/// <summary>
	/// Each alias below has the numeric value of the member it names, so at run time it cannot be
	/// told apart from that member; a switch cannot list case labels for both, because they would
	/// be duplicates.
	/// </summary>
	public enum QuickTreeAction
	{
		None,
		ModifiedLocally,
		CreatedRemotelly,
		ModifiedRemotelly,
		DeletedRemotelly,
		DeletedLocally,
		SubtreeSuspected,
		Forbidden,
		// Names the callers use for the same actions.
		NoAction = None,
		IgnorePath = Forbidden,
		ItemForPostUIIntegration = ModifiedLocally,
		create_quick_tree_action_exists = ModifiedLocally,
		CopyFrom = ModifiedLocally,
		AddToFileContextInfo = ModifiedLocally,
		Remove = ModifiedLocally,
		RemoveFileOfHierarchy = DeletedLocally,
		Update = ModifiedRemotelly,
		Download = CreatedRemotelly,
		Delete = DeletedRemotelly,
		UploadFolder = SubtreeSuspected,
		AddDirectory = SubtreeSuspected
	}

	public interface IQuickFSTree
	{
		string Name { get; }
		QuickTreeAction QuickAction { get; set; }
		Int32 IncludedAmount { get; }
		Object Extra { get; set; }

		/// <summary>
		/// action defaults to None and extra to null, so a bare AddChild(name) adds a node with no
		/// action.
		/// </summary>
		IQuickFSTree AddChild(string name, QuickTreeAction action = QuickTreeAction.None, Object extra = null);
		IQuickFSTree GetChild( string name );

		void AddUnrootedPath(string path, QuickTreeAction action, Object extra = null);
		void AddRootedPath(IBardLocalPath path, QuickTreeAction action, Object extra = null);

		/// <summary>
		/// rootDir defaults to null when the caller gives no root.
		/// </summary>
		String GetFullPath(string rootDir = null);
		void PlainSearch(BreakableQuickTreeSearchAction callback);
		void BreadthFirstSearch(BreakableQuickTreeSearchAction callback);
		void BreadthFirstSearch(IQuickFSTree anotherTree, BreakableDoubleQuickTreeSearchAction callback );
		Boolean HasAtLeast(int minimumIncludedChildren);
		IQuickFSTree Find(IBardPath path);
		String GetStringDescription();
	}
}
