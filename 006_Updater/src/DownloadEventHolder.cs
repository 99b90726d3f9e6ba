using Microsoft.ApplicationBlocks.Updater;

/// <summary>
/// Event delegation holder for download update events
/// </summary>
sealed class DownloadEventHolder
{
    /// <summary>
    /// These private handler fields are never assigned in this class, so they stay null as written.
    /// </summary>
    DownloadTaskProgressEventHandler downloadProgress;
    DownloadTaskStartedEventHandler downloadStart;
    DownloadTaskCompletedEventHandler downloadComplete;
    DownloadTaskErrorEventHandler downloadError;
}
