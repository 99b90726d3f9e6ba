namespace IBardCore.Communication.Shell.Messages {
  /// <summary>
  /// Response with flag indicating does some element have children folders.
  /// </summary>
  internal class HasSubfoldersResponse : BasicBoolResponse {
    /// <summary>
    /// Message id 102 identifies this response to the client.
    /// </summary>
    public HasSubfoldersResponse(bool hasSubfolders)
      : base(102, hasSubfolders) {}
  }
}
