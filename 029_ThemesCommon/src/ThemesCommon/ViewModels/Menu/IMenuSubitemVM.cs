/*
 * Declares a menu subitem's settable state: target and pre-open view model names, opened and
 * open-workspace flags, its command, visibility, display name, normal and disabled tooltips, and
 * logged-out availability.
 */
using System.Windows.Input;

namespace ThemesCommon.ViewModels.Menu
{
    public interface IMenuSubitemVM
    {
        string ViewModelName { get; set; }
        bool IsOpened { get; set; }
        string PreOpenModelName { get; set; }
        bool OpenWorkspace { get; set; }
        ICommand Command { get; set; }
        bool IsVisible { get; set; }
        string ToolTip { get; set; }
        string ToolTipOnDisabled { get; set; }
        string DisplayName { get; set; }
        bool IsAvailableInUnloggedState { get; set; }
        bool IsEnabled { get; set; }
    }
}
