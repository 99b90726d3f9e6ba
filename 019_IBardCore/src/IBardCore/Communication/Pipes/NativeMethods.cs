/*
 * Declares P/Invoke bindings to the kernel32 named-pipe and file I/O functions. Every binding sets
 * SetLastError, so the error code must be read with Marshal.GetLastWin32Error right after a call
 * fails and before another interop call overwrites it. The overlapped arguments are raw pointers.
 * IntPtr.Zero gives blocking I/O, while a real OVERLAPPED pointer must stay valid until the
 * operation completes.
 */
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace IBardCore.Communication.Pipes {
  /// <summary>
  /// Utility class encapsulating WINAPI pipes user library (P/Invoke).
  /// </summary>
  internal static class NativePipeApi {
    /// <summary>
    /// CharSet.Unicode binds the wide-character variant, so the pipe name is passed as UTF-16. On
    /// failure the returned SafeFileHandle is invalid rather than null.
    /// </summary>
    [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    public static extern SafeFileHandle CreateNamedPipe(
      string pipeName,
      uint dwOpenMode,
      uint dwPipeMode,
      uint nMaxInstances,
      uint nOutBufferSize,
      uint nInBufferSize,
      uint nDefaultTimeOut,
      SecurityDescriptorBuffer lpSecurityAttributes);

    [DllImport("kernel32.dll", SetLastError = true)]
    public static extern bool ConnectNamedPipe(SafeFileHandle hNamedPipe, System.IntPtr lpOverlapped);

    [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    public static extern bool GetOverlappedResult(
      SafeFileHandle hFile,
      System.IntPtr lpOverlapped,
      out uint lpNumberOfBytesTransferred,
      bool bWait);

    [DllImport("kernel32.dll", SetLastError = true)]
    public static extern bool DisconnectNamedPipe(SafeFileHandle hNamedPipe);

    /// <summary>
    /// The buffer is an unmanaged pointer, so a managed array must stay pinned for as long as the
    /// read or write uses it.
    /// </summary>
    [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
    public static extern bool ReadFile(
      SafeFileHandle hFile,
      System.IntPtr lpBuffer,
      uint nNumberOfBytesToRead,
      out uint lpNumberOfBytesRead,
      System.IntPtr lpOverlapped);

    [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
    public static extern bool WriteFile(
      SafeFileHandle hFile,
      System.IntPtr lpBuffer,
      uint nNumberOfBytesToWrite,
      out uint lpNumberOfBytesWritten,
      System.IntPtr lpOverlapped);
  }
}
