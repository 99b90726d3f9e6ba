/*
 * An abstract list node that holds child items, remembers a selected item and keeps only one child
 * expanded at a time. When the Items setter receives a real list, it hooks each child's events.
 * Child selection changes are passed on as this node's own selection change.
 */
using System;
using selriFen.VIEW_MODEL.Windows;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using selriFen.WPF_ViewModels.ViewModels.TaskList;
using selriFen.WPF_Model.ObjectLists;
using JalraNia.HighLevelLogic;
namespace selriFen.WPF_VIEW.Parts.ListView
{
	public abstract class TaskNode : TaskLeaf, IListView
	{
		#region IListViewmemebers
		
		public TaskNode(IBackupTask backupTask) : base(backupTask) { }
		public TaskNode(string taskName) : base(taskName) { }
		
		IListItem _selectedItem;
		public IListItem SelectedItem
		{
			get { return _selectedItem; }
			// This setter raises no change notification.
			set { _selectedItem = value; }
		}

		TaskBaseVMsList _items = new TaskBaseVMsList();

		public TaskBaseVMsList Items
		{
			get { return _items; }
			set 
			{
				// A null or empty list is replaced by a new list holding one null entry, so Items
				// is never empty; only real lists get event handlers.
				if (value == null || (value != null && value.Count == 0) )
				{
					_items = new TaskBaseVMsList();
					_items.AddInternal(null);
				}
				else
				{
					_items = value;
					foreach (IListItem item in _items)
					{
						item.Expanded += new EventHandler<EventArgs>(item_Expanded);
						item.SelectionChanged += new EventHandler<EventArgs>(item_SelectionChanged);
					}
				}
				OnPropertyChanged("Items");
				OnPropertyChanged("IsTaskSelected");
			}
		}

		void item_SelectionChanged(object sender, EventArgs e)
		{
			OnSelectionChanged();
		}

		void item_Expanded(object sender, EventArgs e)
		{
			// Expanding one child collapses and deselects every other child.
			foreach (IListItem item in _items)
			{
				if (item != sender)
				{
					item.IsExpanded = false;
					item.IsSelected = false;
				}
			}
		}

		public virtual void DeselectContent()
		{

		}

		#endregion

	}
}
