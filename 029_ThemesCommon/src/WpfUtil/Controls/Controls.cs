using System.Windows.Controls;

namespace WpfUtil.Controls
{
    // The client's own controls. They add no members: their look comes from the theme's styles
    // and their content from the views that use them.

    /// <summary>An image used as a busy indicator while something loads.</summary>
    public class AnimatedImage : Image
    {
    }

    /// <summary>A button that starts a task (a command of a tab or window).</summary>
    public class TaskButton : Button
    {
    }

    /// <summary>A tree whose rows are shown as a list with columns.</summary>
    public class TreeListView : TreeView
    {
    }

    /// <summary>A label shown as a link.</summary>
    public class LinkLabel : Label
    {
    }

    /// <summary>Holds a control and shows the tooltip for it (also while it is disabled).</summary>
    public class ToolTipDecorator : ContentControl
    {
    }
}
