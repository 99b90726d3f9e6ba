/*
 * Code-behind for the list view style: double-clicking an item calls a method named by a resource
 * on the item's data object, and drags of the column-header gripper are limited.
 */
using System;
using System.Windows.Controls.Primitives;
using WpfUtil.Helpers;
using ThemesCommon.ViewModels.Menu;
using System.Reflection;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace selriFen.Themes.Default
{
    public partial class ListView
    {
        public const string EXPAND_METHOD_KEY = "Expand_Method_Name";

        private void ListViewItem_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ContentControl container = (ContentControl)sender;
            string expand_method_name = (string)container.TryFindResource(EXPAND_METHOD_KEY);
            if (expand_method_name == null) return;
            object dataItem = container.DataContext;
            Type dataType = dataItem.GetType();
            // Searches public and non-public, instance and static methods of the data object's
            // runtime type; Invoke passes no arguments, so the method must take none.
            MethodInfo expand_method_info = dataType.GetMethod(
                expand_method_name,
                BindingFlags.Public |
                BindingFlags.NonPublic |
                BindingFlags.Instance |
                BindingFlags.Static
                );
            if (expand_method_info == null) return;
            expand_method_info.Invoke(dataItem, null);
        }

        private void PART_HeaderGripper_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            // If the header plus this drag step would be narrower than the gripper itself, the
            // step is marked handled. Example: header 12, gripper 8 and change -5 give 7, so that
            // step is stopped.
            if ((
                ((System.Windows.Controls.Primitives.Thumb)sender).TemplatedParent as System.Windows.FrameworkElement
                ).ActualWidth + e.HorizontalChange < ((System.Windows.Controls.Primitives.Thumb)sender).ActualWidth)
                e.Handled = true;
        }
    }
}
