using System;

namespace Microsoft.ApplicationBlocks.Updater
{
    public delegate void DownloadTaskProgressEventHandler(object sender, DownloadTaskProgressEventArgs e);
    public delegate void DownloadTaskStartedEventHandler(object sender, TaskEventArgs e);
    public delegate void DownloadTaskCompletedEventHandler(object sender, TaskEventArgs e);
    public delegate void DownloadTaskErrorEventHandler(object sender, DownloadTaskErrorEventArgs e);

    public delegate void ActivationTaskInitializingEventHandler(object sender, ActivationProcessorEventArgs e);
    public delegate void ActivationTaskInitializationAbortedEventHandler(object sender, ActivationProcessorEventArgs e);
    public delegate void ActivationTaskStartedEventHandler(object sender, ActivationProcessorEventArgs e);
    public delegate void ActivationTaskErrorEventHandler(object sender, ActivationProcessorEventArgs e);
    public delegate void ActivationTaskCompletedEventHandler(object sender, ActivationProcessorEventArgs e);

    public class TaskEventArgs : EventArgs
    {
        public TaskEventArgs(UpdaterTask task)
        {
            Task = task;
        }

        public UpdaterTask Task { get; private set; }
    }

    public class DownloadTaskProgressEventArgs : TaskEventArgs
    {
        public DownloadTaskProgressEventArgs(UpdaterTask task, long bytesTotal, long bytesTransferred) : base(task)
        {
            BytesTotal = bytesTotal;
            BytesTransferred = bytesTransferred;
        }

        /// <summary>
        /// Size of the file being downloaded, 0 when unknown.
        /// </summary>
        public long BytesTotal { get; private set; }

        public long BytesTransferred { get; private set; }
    }

    public class DownloadTaskErrorEventArgs : TaskEventArgs
    {
        public DownloadTaskErrorEventArgs(UpdaterTask task, Exception exception) : base(task)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    public class ManifestEventArgs : EventArgs
    {
        public ManifestEventArgs(Manifest manifest)
        {
            Manifest = manifest;
        }

        public Manifest Manifest { get; private set; }
    }

    public class ManifestErrorEventArgs : ManifestEventArgs
    {
        public ManifestErrorEventArgs(Manifest manifest, Exception exception) : base(manifest)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    public class DownloadProgressEventArgs : ManifestEventArgs
    {
        public DownloadProgressEventArgs(Manifest manifest, long bytesTotal, long bytesTransferred) : base(manifest)
        {
            BytesTotal = bytesTotal;
            BytesTransferred = bytesTransferred;
        }

        /// <summary>
        /// Size of the file being downloaded, 0 when unknown.
        /// </summary>
        public long BytesTotal { get; private set; }

        public long BytesTransferred { get; private set; }
    }

    public class PendingUpdatesDetectedEventArgs : EventArgs
    {
        public PendingUpdatesDetectedEventArgs(Manifest[] manifests)
        {
            Manifests = manifests;
        }

        public Manifest[] Manifests { get; private set; }
    }
}
