/*
 * Implements IDownloader over WebClient through BeginDownload only. That method wires the client's
 * completion and progress handlers, creates the download folder if needed, raises the begin
 * notification and then calls the completion handler itself. Download throws
 * NotSupportedException, and CancelDownload returns false.
 */
using System;
using System.Net;
using System.IO;
using System.ComponentModel;
using Microsoft.ApplicationBlocks.Updater;

/// <summary>Internal partial class implementing WebClient changed events codepath/routing</summary>
sealed partial class WebDownloader : IDisposable, IDownloader
{
    #region Event delegation
    public event DownloadTaskProgressEventHandler DownloadProgress;
    public event DownloadTaskStartedEventHandler DownloadStarted;
    public event DownloadTaskCompletedEventHandler DownloadCompleted;
    public event DownloadTaskErrorEventHandler DownloadError;
    #endregion

    #region IDisposable Members

    public void Dispose()
    {
    }

    #endregion

    #region IDownloader Members

    public void Download(UpdaterTask task, TimeSpan defaultTimeout)
    {
        throw new NotSupportedException();
    }

    public void BeginDownload(UpdaterTask task)
    {
        System.Net.WebClient wc = new WebClient();
        wc.DownloadFileCompleted += new AsyncCompletedEventHandler(OnDownloadComplete);
        wc.DownloadProgressChanged += new DownloadProgressChangedEventHandler(OnDownloadChanged);
        // WebClient resolves relative file addresses against the manifest's files base.
        wc.BaseAddress = task.Manifest.Files.Base;

        //make sure target directory exists
        if (!Directory.Exists(task.DownloadFilesBase))
        {
            Directory.CreateDirectory(task.DownloadFilesBase);
        }

        //start download
        this.OnDownloadBegin(new TaskEventArgs(task));
        // Called directly on this thread with no error and not cancelled; the DownloadState passes
        // index 0, the task and this client to the handler.
        this.OnDownloadComplete(wc, new AsyncCompletedEventArgs(null, false, new DownloadState(0, task, wc)));
    }
    public bool CancelDownload(UpdaterTask task)
    {
        return false;
    }
    #endregion //IDownloader Members
}
