namespace IBardCore.Communication.Shell.Messages
{
  /// <summary>
  /// Response codes to send to the AddItems query.
  /// </summary>
  internal enum AddItemsResponseCode : byte
  {
    /// <summary>
    /// Operation success.
    /// </summary>
    Success,

    /// <summary>
    /// File system object of given name already exists.
    /// Thrown when directory or file with passed name was already present in container passed in last processed request.
    /// <see cref="Messages.IdsListRequest"/>
    /// </summary>
    FileOrDirectoryAlreadyExists,

    /// <summary>
    /// File system object of given name is not valid.
    /// Thrown when directory or file does not exists
    /// </summary>
    InvalidFileName,

    /// <summary>
    /// Path final length would be too large to be processed.
    /// </summary>
    PathTooLong,

    /// <summary>
    /// Undefined error.
    /// </summary>
    OtherError
  }
}
