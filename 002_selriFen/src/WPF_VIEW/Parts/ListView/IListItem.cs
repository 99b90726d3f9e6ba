using System;
using selriFen.WPF_Model.ObjectLists;

namespace selriFen.WPF_VIEW.Parts.ListView
{
    /// <summary>
    /// An entry of the task list: it can be selected and expanded, and tells its list when either
    /// changes.
    /// </summary>
    public interface IListItem
    {
        bool IsSelected { get; set; }

        bool IsExpanded { get; set; }

        event EventHandler<EventArgs> Expanded;

        event EventHandler<EventArgs> SelectionChanged;
    }

    /// <summary>
    /// An entry of the task list that holds entries of its own.
    /// </summary>
    public interface IListView
    {
        IListItem SelectedItem { get; set; }

        TaskBaseVMsList Items { get; set; }
    }
}
