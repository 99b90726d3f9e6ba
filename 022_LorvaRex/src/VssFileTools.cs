/*
 * Static helpers for Volume Shadow Copy work. They check a ten-minute window, hash a file and
 * rewind it, apply the snapshot context on newer Windows, and compare a snapshot copy's file time
 * with the live file's last write time.
 */
using System;
using System.IO;
using Alphaleonis.Win32.Vss;
using LorvaRex.Layout.Resources;
using LorvaRex.SourceAccess.VSS;

static class VssFileTools {
  /// <summary>
  /// A mutable static field. Changing it affects every later ApplySnapshotContext call.
  /// </summary>
  public static VssSnapshotContext DefaultSnapshotContext = VssSnapshotContext.AppRollback;
  public static bool IsWithinTenMinutes(DateTime later, DateTime earlier) {
    // The limit is inclusive, so exactly 10 minutes gives true. If later precedes earlier, the
    // negative difference also gives true.
    return (later - earlier).TotalMinutes <= 10;
  }
  public static byte[] ComputeMd5AndRewind(FileStream stream) {
    var md5 = System.Security.Cryptography.MD5.Create();
    var hash = md5.ComputeHash(stream);
    // Hashing leaves the stream at its end. Seeking back to 0 lets the caller read it again, so
    // the stream must be seekable.
    stream.Seek(0, SeekOrigin.Begin);
    return hash;
  }
  public static void ApplySnapshotContext(IVssBackupComponents backupComponents) {
    // On Windows XP and earlier, the component's default context is left unchanged.
    if (Utils.WindowsVersioning.IsSystemHigherThanWindowsXP()) {
      backupComponents.SetContext(DefaultSnapshotContext);
    }
  }
  public static bool AreFilesEquivalentByTimestamp(string snapshotRoot, string filePath) {
    var snapshotFileTime = default(DateTime);
    // Rebasing maps the live path into the snapshot root, so the same file is opened from the
    // shadow copy.
    var snapshotPath = VssPathUtilities.RebasePath(filePath, snapshotRoot);
    var handle = NativeMethods.CreateFile(snapshotPath, FileAccess.Read, FileShare.Read, IntPtr.Zero, FileMode.Open, 0, IntPtr.Zero);
    try {
      var fileTime = VssPathUtilities.ConvertFileTime(handle);
      snapshotFileTime = fileTime;
      var lastWriteTime = File.GetLastWriteTime(filePath);
      // Milliseconds are ignored in the comparison.
      return RalvoRix.Extensions.AreDatesEqualIgnoringMiliseconds(snapshotFileTime, lastWriteTime);
    } finally {
      // The native handle is closed even when reading the file time throws.
      NativeMethods.CloseHandle(handle);
    }
  }
}
