/*
 * Observable collection of FilterVM items, each wrapping one filter profile, with no added
 * behaviour.
 */
using IBardClient.WPF_Model.Objects;
using JalraNia.DataElements;
using selriFen.WPF_ViewModels.ViewModels;
using selriFen.WPF_ViewModels.ViewModels.Workspace.Items;
using WpfUtil.Collections;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace.Items.Lists
{
    public class FilterVMsList : ModelObservableCollection<FilterVM>
    {
    }
}
