namespace selriFen.WPF_ViewModels.ViewModels.Icons
{
    /// <summary>
    /// The icon of a tray balloon (BalloonTipVM.Icon).
    /// </summary>
    public enum BalloonTipIcons
    {
        None,
        Info,
        Warning,
        Error
    }
}
