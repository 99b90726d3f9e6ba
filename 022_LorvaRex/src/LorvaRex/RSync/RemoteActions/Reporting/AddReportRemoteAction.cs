using System;
using JalraNia.FunctionalSubsystems.Reporting;
using RSyncLib;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages.ReportingPackages;
using Utils;

namespace LorvaRex.RSync.RemoteActions.Reporting
{
    /// <summary>
    /// Sends a problem report: the message with the names and sizes of the logs, then each log
    /// gzipped, in chunks, and waits for the server's confirmation.
    /// </summary>
    public class AddReportRemoteAction : RSyncRemoteAction
    {
        private const int ChunkSize = 64 * 1024;

        protected readonly string _message;
        protected readonly LogCollection _logCollection;
        protected readonly string _version;
        protected readonly string _language;

        public AddReportRemoteAction(ILoggedUserContext userContext, string message, LogCollection logCollection, string version, string language)
            : base(userContext)
        {
            _message = message;
            _logCollection = logCollection;
            _version = version;
            _language = language;
        }

        protected override void ProceedRequestInternal(PackageOrientedStream stream)
        {
            var compressedLogs = new byte[_logCollection.PathsLogFile.Count][];
            var sizes = new int[compressedLogs.Length];
            for (int i = 0; i < compressedLogs.Length; i++)
            {
                compressedLogs[i] = FileUtils.CompressSingleGZip(_logCollection.PathsLogFile[i]);
                sizes[i] = compressedLogs[i].Length;
            }
            stream.SendPackage(new AddReportLogsPackageV3(_message, _logCollection.Names.ToArray(), sizes, _version, _language));
            foreach (var bytes in compressedLogs)
                sendLogData(stream, bytes);
            new OperationSuccessfulPackage(stream.ReadPackage());
        }

        /// <summary>
        /// Sends the bytes of one log as data packages of at most 64 KiB.
        /// </summary>
        protected void sendLogData(PackageOrientedStream stream, byte[] bytes)
        {
            for (int offset = 0; offset < bytes.Length; offset += ChunkSize)
                stream.SendPackage(new FileDataPackage(bytes, offset, Math.Min(ChunkSize, bytes.Length - offset)));
        }
    }
}
