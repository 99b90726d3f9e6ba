/*
 * Abstracts a window for view models: its dialog result and pre-close actions.
 */
namespace ThemesCommon.ViewModels
{
    public interface IWindow
    {
        bool? DialogResult { get; set; }

        void PerformBeforeCloseViewActions();
    }
}
