using System.Net;
using Microsoft.ApplicationBlocks.Updater;

/// <summary>
/// The other half of DownloadState: what the completion callback reads back.
/// </summary>
internal sealed partial class DownloadState
{
    /// <summary>
    /// Index of the next file to download.
    /// </summary>
    public int Index
    {
        get { return index; }
    }

    public UpdaterTask Task
    {
        get { return task; }
    }

    public WebClient Client
    {
        get { return client; }
    }
}
