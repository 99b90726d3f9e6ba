/*
 * Plain list of CategoryVM items with no added behaviour.
 */
using System.Collections.Generic;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace.Items.Lists
{
    public class Categories : List<CategoryVM>
    {
    }
}
