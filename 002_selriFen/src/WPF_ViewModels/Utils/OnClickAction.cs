namespace selriFen.WPF_ViewModels.Utils
{
    /// <summary>
    /// What a left click on the tray icon opens: the window (the progress, by default), or once the
    /// tab of the collected errors after an error was posted.
    /// </summary>
    public enum OnClickAction
    {
        OpenProgressPopup,
        OpenErrorCollectingTab
    }
}
