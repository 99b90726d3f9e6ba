namespace IBardCore.Communication.Pipes
{
  /// <summary>
  /// Flags needed for creation and connection of pipes in Win.
  /// </summary>
  internal enum WinApiFlags : uint
  {
    FILE_FLAG_OVERLAPPED = 0x40000000,
    PIPE_WAIT = 0x00000000,
    PIPE_ACCESS_DUPLEX = 0x00000003,
    /// <summary>
    /// 0x1388 is 5000. Used as nDefaultTimeOut, it is in milliseconds.
    /// </summary>
    PIPE_TIMEOUT = 0x00001388
  }
}
