using System.Windows;
using System.Windows.Controls;

namespace selriFen.UserControls
{
    /// <summary>
    /// The files backup tab's tree of local folders (BackupTreeNodeVM nodes, each with a check box).
    /// </summary>
    public class LocalIBardTree : iBardTree
    {
    }

    /// <summary>
    /// The three-state check box of a local tree node. A click by the user raises FileStateChanged,
    /// which bubbles up to the tree's owner.
    /// </summary>
    public class MultiStateCheckbox : CheckBox
    {
        public static readonly RoutedEvent FileStateChangedEvent = EventManager.RegisterRoutedEvent(
            "FileStateChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MultiStateCheckbox));

        public static void AddFileStateChangedHandler(DependencyObject d, RoutedEventHandler handler)
        {
            ((UIElement)d).AddHandler(FileStateChangedEvent, handler);
        }

        public static void RemoveFileStateChangedHandler(DependencyObject d, RoutedEventHandler handler)
        {
            ((UIElement)d).RemoveHandler(FileStateChangedEvent, handler);
        }

        /// <summary>
        /// A click only checks or unchecks; the half-checked state comes from the node alone.
        /// </summary>
        protected override void OnToggle()
        {
            IsChecked = IsChecked != true;
            RaiseEvent(new RoutedEventArgs(FileStateChangedEvent, this));
        }
    }
}
