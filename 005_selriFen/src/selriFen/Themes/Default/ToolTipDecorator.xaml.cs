/*
 * Turns tooltips off for the decorator's content presenter as soon as it loads, through
 * ToolTipHelper.
 */
using System.Windows.Controls;
using System.Windows;
using WpfUtil.Behaviours;

namespace selriFen.Themes.Default
{
    public partial class ToolTipDecorator
    {
        private void ContentPresenter_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ToolTipHelper.SetToolTipEnabled(sender, false);
        }
    }
}
