/*
 * Code-behind for menu templates: a left-button press or release on a subitem's border runs that
 * subitem's command, and an expanded category's header toggle ignores presses. Each handler
 * reaches its view model through the DataContext of the element that raised the event.
 */
using System.Windows.Controls.Primitives;
using WpfUtil.Helpers;
using ThemesCommon.ViewModels.Menu;

namespace selriFen.Themes.Behaviors
{
    public partial class MenuControl
    {
        private void Border_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Border_MouseLeftButtonAction(sender, false);
        }

        private void Border_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Border_MouseLeftButtonAction(sender, true);
        }

        /// <summary>
        /// With PreOpenModelName null the command runs on press; otherwise it runs on release, so
        /// one click runs it once. Example: with the name set, a press gives preopen false and no
        /// run, and the release gives true and runs it.
        /// </summary>
        private void Border_MouseLeftButtonAction(object sender, bool notOperator)
        {   // This is an action for mouse LeftButtonDown, LeftButtonUp
            var subitemVM = (IMenuSubitemVM)((System.Windows.Controls.Border)sender).DataContext;
            bool preopen = subitemVM.PreOpenModelName == null;
            bool execteCommand = notOperator == true ? !preopen : preopen;
            if (execteCommand)
            {
                if (subitemVM.Command != null)
                {
                    subitemVM.Command.Execute(null);
                }
            }
        }

        private void ExpandSite_OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            var toggleButton = VisualTreeHelperExt.GetDescendant<ToggleButton>((System.Windows.DependencyObject)sender);
            toggleButton.PreviewMouseDown += ToggleButtonOnPreviewMouseDown;
        }

        private void ToggleButtonOnPreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var expander = VisualTreeHelperExt.GetAscestor<System.Windows.Controls.Expander>((System.Windows.DependencyObject)sender);
            var catVM = (ICategoryVM) expander.DataContext;
            // Marking the preview press handled keeps the toggle button from acting on it, so an
            // expanded category cannot be collapsed from its header.
            if (catVM.IsExpanded)
            {
                e.Handled = true;
            }
        }

    }
}
