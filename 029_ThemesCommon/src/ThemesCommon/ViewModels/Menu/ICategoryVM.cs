/*
 * Declares a menu category's name, expansion, enablement and availability while logged out.
 */
namespace ThemesCommon.ViewModels.Menu
{
    public interface ICategoryVM
    {
        bool IsExpanded { get; set; }
        string DisplayName { get; set; }
        bool IsAvailableInUnloggedState { get; set; }
        bool IsEnabled { get; set; }
    }
}
