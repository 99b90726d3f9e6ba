namespace IBardCore.Communication.Shell.Messages {
  /// <summary>
  /// Codes of errors that may occur during client's request processing.
  /// </summary>
  internal enum RequestErrorCodes {
    /// <summary>
    /// No errors.
    /// </summary>
    None = 0,

    /// <summary>
    /// Thrown when ContentsRequestMessage references non-existing folder.
    /// </summary>
    /// <see cref="BasicRequestHandler.Handle"/>
    /// <see cref="Messages.ContentsRequestMessage"/>
    SpecifiedDirectoryNotExists = 1,

    /// <summary>
    /// Request cannot be processed due to no parent element present.
    /// </summary>
    ParentNotFound = 2,

    /// <summary>
    /// Thrown when AddItemsRequest does contain "FileExists" flag but file (FS object) of such name doesn't exist.
    /// </summary>
    /// <see cref="Messages.AddItemsRequest"/>
    FileNotExists = 3,

    /// <summary>
    /// Chunk of data sent by client shell has not be parsed correctly, see <see cref="BasicRequestHandler.ParsePayloadChunk"/> for details.
    /// </summary>
    ChunkTransferFailed = 4,

    /// <summary>
    /// The numbers are fixed explicitly. Changing one changes what any stored or exchanged value
    /// means.
    /// </summary>
    AccessDenied = 5,

    /// <summary>
    /// The catch-all sits well apart from the numbered codes, leaving room for new codes below it.
    /// </summary>
    Unknown = 1000
  }
}
