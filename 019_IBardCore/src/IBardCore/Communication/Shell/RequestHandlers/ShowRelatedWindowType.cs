namespace IBardCore.Communication.Shell.RequestHandlers {
  /// <summary>
  /// Types of windows that can be shown by the context menu entries.
  /// </summary>
  internal enum ShowRelatedWindowType : uint {
    /// <summary>
    /// Properties dialog.
    /// </summary>
    PropertiesWindow = 0,

    /// <summary>
    /// File sharing window.
    /// </summary>
    PermissionsWindow = 1,
  }
}
