/*
 * Code-behind for the task list tab. It copies the list view's multi-selection into the TasksVM
 * and opens the add-task context menu just below its button on mouse-up.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Collections.Generic;

using selriFen.WPF_ViewModels.ViewModels.TaskList;
using selriFen.WPF_ViewModels.ViewModels.Workspace;
using selriFen.VIEW_MODEL.Workspace.Items;

namespace selriFen.WPF_View.Views.Workspace
{
    /// <summary>
    /// Interaction logic for TaskListTab.xaml
    /// </summary>
    public partial class TaskListTab : UserControl
    {
        public TaskListTab()
        {
            InitializeComponent();
        }

        private void TasksListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a cleared selection, or a newly selected file, two-way sync or SQL Server task,
            // updates SelectedTasks. Other item types leave it unchanged.
            if (e.AddedItems.Count == 0 || e.AddedItems[0] is TaskFileVM ||
                e.AddedItems[0] is TaskTwoWaySynchronizationVM ||
                e.AddedItems[0] is TaskSQLServerVM)
            {
                // The primary SelectedItem is scrolled into view, not the added item. It is null
                // once the selection is empty.
                WPF_VIEW.Parts.ListView.IListItem tempNode = TasksListView.SelectedItem as WPF_VIEW.Parts.ListView.IListItem;

                IList<WPF_VIEW.Parts.ListView.IListItem> temp = new List<WPF_VIEW.Parts.ListView.IListItem>();

                // An item that does not implement IListItem is added as a null entry.
                foreach (object o in TasksListView.SelectedItems)
                {
                    temp.Add(o as WPF_VIEW.Parts.ListView.IListItem);
                }

                (DataContext as TasksVM).SelectedTasks = temp;
                //By making the clicked item visible we get the effect that the item is open/selected.
                TasksListView.ScrollIntoView(tempNode);
            }
        }

        private void AddTask_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Lookup the contextmenu
            System.Windows.Controls.ContextMenu menu = AddTask.ContextMenu;

            // Configure position
            menu.PlacementTarget = (UIElement)sender;
            menu.Placement = PlacementMode.RelativePoint;
            menu.HorizontalOffset = 0;
            // With RelativePoint placement, offsetting by the sender's ActualHeight puts the
            // menu's top at the sender's bottom edge. For example, a 24-pixel-high button opens
            // the menu 24 pixels down.
            menu.VerticalOffset = (sender as Control).ActualHeight;

            // Open
            menu.IsOpen = true;
        }
    }
}
