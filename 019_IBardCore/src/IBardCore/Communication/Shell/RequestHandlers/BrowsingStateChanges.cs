namespace IBardCore.Communication.Shell.RequestHandlers {
  /// <summary>
  /// States indicating that user interacts with the listed elements.
  /// They are used to change buttons behaviors etc.
  /// </summary>
  /// <seealso cref="Application.ClientApplication.ContextModel.MainWindow"/>
  /// <seealso cref=" Application.ClientApplication.ContextModel.GenerallyAvailableMenuItems"/>
  internal enum BrowsingStateChanges {
    /// <summary>
    /// User closed file browsing window.
    /// </summary>
    WindowClosed,

    /// <summary>
    /// User closed file browsing window, thus listing was terminated.
    /// </summary>
    ListingTerminated,

    /// <summary>
    /// The shell has shown the listed path; its named handle is no longer needed.
    /// </summary>
    PathVisualised
  }
}
