using System.Windows;
using System.Windows.Controls;

namespace WpfUtil.Behaviours
{
    /// <summary>
    /// Attached switch that turns an element's tooltip on or off.
    /// </summary>
    public static class ToolTipHelper
    {
        public static readonly DependencyProperty ToolTipEnabledProperty =
            DependencyProperty.RegisterAttached("ToolTipEnabled", typeof(bool), typeof(ToolTipHelper),
                new PropertyMetadata(true, (d, e) => ToolTipService.SetIsEnabled(d, (bool)e.NewValue)));

        public static bool GetToolTipEnabled(DependencyObject element)
        {
            return (bool)element.GetValue(ToolTipEnabledProperty);
        }

        /// <summary>The element must be a DependencyObject (event handlers pass it as object).</summary>
        public static void SetToolTipEnabled(object element, bool value)
        {
            ((DependencyObject)element).SetValue(ToolTipEnabledProperty, value);
        }
    }
}
