using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using Microsoft.ApplicationBlocks.Updater;

/// <summary>The other half of WebDownloader: the WebClient callbacks that fetch the files one after another.</summary>
sealed partial class WebDownloader
{
    private void OnDownloadBegin(TaskEventArgs e)
    {
        DownloadTaskStartedEventHandler handler = DownloadStarted;
        if (handler != null)
        {
            handler(this, e);
        }
    }

    /// <summary>
    /// Called when a file is done (and once by BeginDownload with index 0): reports an error, or
    /// starts the file at the state's index, or reports the task complete after the last file.
    /// </summary>
    private void OnDownloadComplete(object sender, AsyncCompletedEventArgs e)
    {
        var state = (DownloadState) e.UserState;
        UpdaterTask task = state.Task;
        try
        {
            if (e.Error != null)
            {
                throw e.Error;
            }

            FileManifestCollection files = task.Manifest.Files;
            if (state.Index < files.Count)
            {
                FileManifest file = files[state.Index];
                // Like the deploy processor, a source may not lead out of the download folder.
                string root = Path.GetFullPath(task.DownloadFilesBase) + Path.DirectorySeparatorChar;
                string target = Path.GetFullPath(Path.Combine(root, file.Source));
                if (!target.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                {
                    throw new InvalidOperationException("The file path '" + file.Source + "' lies outside its base folder.");
                }
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                // Relative to the client's BaseAddress, the manifest's Files.Base.
                state.Client.DownloadFileAsync(new Uri(file.Source, UriKind.Relative), target,
                    new DownloadState(state.Index + 1, task, state.Client));
                return;
            }
        }
        catch (Exception ex)
        {
            state.Client.Dispose();
            DownloadTaskErrorEventHandler errorHandler = DownloadError;
            if (errorHandler != null)
            {
                errorHandler(this, new DownloadTaskErrorEventArgs(task, ex));
            }
            return;
        }

        state.Client.Dispose();
        DownloadTaskCompletedEventHandler handler = DownloadCompleted;
        if (handler != null)
        {
            handler(this, new TaskEventArgs(task));
        }
    }

    private void OnDownloadChanged(object sender, DownloadProgressChangedEventArgs e)
    {
        var state = (DownloadState) e.UserState;
        DownloadTaskProgressEventHandler handler = DownloadProgress;
        if (handler != null)
        {
            // WebClient gives -1 for an unknown size; the events use 0 for it.
            handler(this, new DownloadTaskProgressEventArgs(state.Task, Math.Max(0, e.TotalBytesToReceive), e.BytesReceived));
        }
    }
}
