/*
 * Helps decide whether an existing VSS snapshot can be reused. A snapshot qualifies if it is
 * recent enough and if its shadow copy's last-write time matches the live file's. The hashing
 * helper rewinds the stream so callers can read it afterwards.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Alphaleonis.Win32.Vss;
using FileAccess = System.IO.FileAccess;
using FileAttributes = System.IO.FileAttributes;
using FileShare = System.IO.FileShare;

namespace LorvaRex.SourceAccess.VSS
{
    static class SCMActionHelper
    {
        //Sets default context, if the systems supports this context
        public static void SetDefaultSnapshotContext( IVssBackupComponents components )
        {
            // The context is set only on systems newer than Windows XP; otherwise the components
            // keep their current context.
            if(Utils.WindowsVersioning.IsSystemHigherThanWindowsXP())
            {
                components.SetContext( DefaultSnapshotContext );
            }
        }

        private const int CanUseSnapshotIfNotOlderThanInMinutes = 10;
        public static VssSnapshotContext DefaultSnapshotContext = VssSnapshotContext.AppRollback;

        public static bool CanUseSoOldSnapshot( DateTime transferTaskCreation, DateTime snapshotCreation )
        {
            // The task time minus the snapshot time gives the age: 8 minutes passes and 11 fails,
            // and a snapshot made after the task gives a negative span, which also passes.
            var deltaMinutes = transferTaskCreation - snapshotCreation;
            return deltaMinutes.TotalMinutes <= CanUseSnapshotIfNotOlderThanInMinutes;
        }

        public static byte[] CalculateHashSumFromStream(FileStream stream)
        {
            MD5 md5 = MD5.Create();
            var md5Sum = md5.ComputeHash( stream );

            // Rewinding lets the caller read the same stream from its start after hashing, so the
            // stream must be seekable.
            stream.Seek( 0, SeekOrigin.Begin );

            return md5Sum;
        }

        public static bool CanUseSoOldShadowCopy( string snapshotName, string filePath )
        {
            string shadowCopyPath = SCMPathsHelper.GetShadowCopyPathInSnapshot( filePath, snapshotName );

            var snapshotFileHandle = NativeMethods.CreateFile( 
                shadowCopyPath, 
                FileAccess.Read, 
                FileShare.Read, 
                IntPtr.Zero, 
                System.IO.FileMode.Open,
                0, 
                IntPtr.Zero 
            );

            try
            {
                var shadowCopyModificationTime = SCMPathsHelper.GetLastModificationTime( snapshotFileHandle );
                var modificationTime = System.IO.File.GetLastWriteTime( filePath );

                // The match must be exact; any difference in last-write time rejects the shadow
                // copy.
                return shadowCopyModificationTime == modificationTime;
            }
            finally 
            {
                // The handle is closed even when reading either modification time throws.
                NativeMethods.CloseHandle( snapshotFileHandle );
            }
        }
    }
}
