using System;

namespace Microsoft.ApplicationBlocks.Updater
{
    /// <summary>
    /// Fetches the files of a task into its DownloadFilesBase and reports through the events.
    /// </summary>
    public interface IDownloader
    {
        event DownloadTaskProgressEventHandler DownloadProgress;
        event DownloadTaskStartedEventHandler DownloadStarted;
        event DownloadTaskCompletedEventHandler DownloadCompleted;
        event DownloadTaskErrorEventHandler DownloadError;

        void Download(UpdaterTask task, TimeSpan defaultTimeout);

        void BeginDownload(UpdaterTask task);

        bool CancelDownload(UpdaterTask task);
    }
}
