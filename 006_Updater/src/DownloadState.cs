/*
 * Holds the index, the updater task and the WebClient for one download; all three are set once in
 * the constructor.
 */
using System.Net;
using Microsoft.ApplicationBlocks.Updater;

internal sealed partial class DownloadState
{
    private readonly int index;
    private readonly UpdaterTask task;
    private readonly WebClient client;

    public DownloadState(int index, UpdaterTask task, WebClient client)
    {
        this.index = index;
        this.task = task;
        this.client = client;
    }
}
