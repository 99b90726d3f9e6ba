namespace IBardCore.Communication.Pipes
{
  /// <summary>
  /// Codes of errors returned by the different library's methods.
  /// EVERY Win API call should be followed by a call to <see cref="System.Runtime.InteropServices.Marshal.GetLastWin32Error"/>
  /// which returns a value from this struct - then it can be passed to <see cref="System.ComponentModel.Win32Exception"/> constructor to get good error messages with no hassle.
  /// </summary>
  internal enum Win32ErrorCode
  {
    // visit http://msdn.microsoft.com/en-gb/library/windows/desktop/ms681381(v=vs.85).aspx for details
    ERROR_SUCCESS = 0,

    /// <summary>
    /// An overlapped call has started and will finish later. This is not a failure.
    /// </summary>
    ERROR_IO_PENDING = 997,

    /// <summary>
    /// A client connected before ConnectNamedPipe was called. The pipe is usable.
    /// </summary>
    ERROR_PIPE_CONNECTED = 0x217,

    ERROR_BROKEN_PIPE = 109,

    // The names PipeInstance uses for the same codes.
    ErrorIoPending = ERROR_IO_PENDING,
    ErrorPipeConnected = ERROR_PIPE_CONNECTED,
    ErrorBrokenPipe = ERROR_BROKEN_PIPE
  }
}
