/*
 * Observable collection of MenuSubitemVM items with no added behaviour.
 */
using System.Collections.ObjectModel;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace.Items.Lists
{
    public class MenuSubitemsCollection : ObservableCollection<MenuSubitemVM>
    {
    }
}
