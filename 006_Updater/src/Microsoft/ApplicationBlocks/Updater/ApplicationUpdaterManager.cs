using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using galraRix.Shared.Messages;
using Microsoft.ApplicationBlocks.Updater.VersionService;

namespace Microsoft.ApplicationBlocks.Updater
{
    /// <summary>
    /// Update cycle of one application: ask the version service for a manifest, download its files,
    /// activate them. A download's folder stays until it is activated or cancelled, so one broken
    /// off by a stop is found again as a pending update.
    /// </summary>
    public sealed class ApplicationUpdaterManager
    {
        /// <summary>
        /// appSettings key of the version service address (e.g. http://127.0.0.1:8731/versionService).
        /// </summary>
        public const string VersionServiceUriSetting = "VersionServiceUri";

        private const string ManifestFileName = "manifest.xml";
        private const string FilesFolderName = "files";

        private static readonly Dictionary<string, ApplicationUpdaterManager> _updaters =
            new Dictionary<string, ApplicationUpdaterManager>();

        private readonly object _sync = new object();
        private readonly Dictionary<Guid, UpdaterTask> _tasks = new Dictionary<Guid, UpdaterTask>();
        private readonly IDownloader _downloader;
        private readonly string _downloadRoot;

        private ApplicationUpdaterManager(string applicationId)
        {
            _downloadRoot = Path.Combine(Path.Combine(Path.GetTempPath(), applicationId), "Updates");
            _downloader = new WebDownloader();
            _downloader.DownloadStarted += (s, e) => Raise(DownloadStarted, new ManifestEventArgs(e.Task.Manifest));
            _downloader.DownloadProgress += (s, e) =>
                Raise(DownloadProgress, new DownloadProgressEventArgs(e.Task.Manifest, e.BytesTotal, e.BytesTransferred));
            _downloader.DownloadCompleted += (s, e) => Raise(DownloadCompleted, new ManifestEventArgs(e.Task.Manifest));
            _downloader.DownloadError += (s, e) =>
                Raise(DownloadError, new ManifestErrorEventArgs(e.Task.Manifest, e.Exception));
        }

        public event EventHandler<ManifestEventArgs> DownloadStarted;
        public event EventHandler<DownloadProgressEventArgs> DownloadProgress;
        public event EventHandler<ManifestEventArgs> DownloadCompleted;
        public event EventHandler<ManifestErrorEventArgs> DownloadError;
        public event EventHandler<ManifestErrorEventArgs> ActivationInitializationAborted;
        public event EventHandler<ManifestErrorEventArgs> ActivationError;
        public event EventHandler<ActivationCompleteEventArgs> ActivationCompleted;
        public event EventHandler<PendingUpdatesDetectedEventArgs> PendingUpdatesDetected;

        /// <summary>
        /// One updater per application id.
        /// </summary>
        public static ApplicationUpdaterManager GetUpdater(string applicationId)
        {
            lock (_updaters)
            {
                ApplicationUpdaterManager updater;
                if (!_updaters.TryGetValue(applicationId, out updater))
                {
                    updater = new ApplicationUpdaterManager(applicationId);
                    _updaters.Add(applicationId, updater);
                }
                return updater;
            }
        }

        /// <summary>
        /// Asks the version service. Returns null when it offers no version; message is the
        /// service's text either way.
        /// </summary>
        public Manifest CheckForUpdate(VersionInfromation versionInformation, out string message)
        {
            string address = ConfigurationManager.AppSettings[VersionServiceUriSetting];
            if (string.IsNullOrEmpty(address))
            {
                throw new InvalidOperationException("No version service address: appSettings '" + VersionServiceUriSetting + "' is not set.");
            }

            UpdateInfo info;
            var client = new VersionServiceClient(new BasicHttpBinding(), new EndpointAddress(address));
            try
            {
                info = client.CheckForUpdate(versionInformation);
                client.Close();
            }
            catch
            {
                client.Abort();
                throw;
            }

            message = info == null ? null : info.Message;
            if (info == null || string.IsNullOrEmpty(info.Version))
            {
                return null;
            }
            return new Manifest(info);
        }

        /// <summary>
        /// Starts downloading the manifest's files into its own folder; the end is reported by
        /// DownloadCompleted or DownloadError.
        /// </summary>
        public void BeginDownload(Manifest manifest)
        {
            UpdaterTask task = CreateTask(manifest);
            Directory.CreateDirectory(GetTaskFolder(manifest.ManifestId));
            using (FileStream fs = File.Create(Path.Combine(GetTaskFolder(manifest.ManifestId), ManifestFileName)))
            {
                new DataContractSerializer(typeof(UpdateInfo)).WriteObject(fs, manifest.Info);
            }
            _downloader.BeginDownload(task);
        }

        /// <summary>
        /// Runs the manifest's activation processors on its downloaded files. A failing step is
        /// undone with the steps before it (OnError, last first) and reported by ActivationError;
        /// success removes the download and is reported by ActivationCompleted.
        /// </summary>
        public void Activate(Manifest manifest)
        {
            if (!manifest.Apply)
            {
                Raise(ActivationCompleted, new ActivationCompleteEventArgs(manifest, false));
                return;
            }

            UpdaterTask task;
            lock (_sync)
            {
                if (!_tasks.TryGetValue(manifest.ManifestId, out task))
                {
                    throw new InvalidOperationException("Manifest " + manifest.ManifestId + " has not been downloaded.");
                }
            }

            var processors = new List<IActivationProcessor>();
            try
            {
                foreach (VersionService.ActivationProcessor config in manifest.ActivationProcessors)
                {
                    IActivationProcessor processor = CreateProcessor(config.Type);
                    processor.Init(config, task);
                    processors.Add(processor);
                }
            }
            catch (Exception ex)
            {
                Raise(ActivationInitializationAborted, new ManifestErrorEventArgs(manifest, ex));
                return;
            }

            int started = 0;
            try
            {
                foreach (IActivationProcessor processor in processors)
                {
                    processor.PrepareExecution();
                }
                foreach (IActivationProcessor processor in processors)
                {
                    started++;
                    processor.Execute();
                }
            }
            catch (Exception ex)
            {
                for (int i = started - 1; i >= 0; i--)
                {
                    processors[i].OnError();
                }
                Raise(ActivationError, new ManifestErrorEventArgs(manifest, ex));
                return;
            }

            RemoveTask(manifest.ManifestId);
            Raise(ActivationCompleted, new ActivationCompleteEventArgs(manifest, true));
        }

        /// <summary>
        /// Drops every download that has not been activated, with its files.
        /// </summary>
        public void CancelPendingUpdates()
        {
            foreach (string folder in GetPendingFolders())
            {
                Guid id;
                if (Guid.TryParse(Path.GetFileName(folder), out id))
                {
                    RemoveTask(id);
                }
            }
        }

        /// <summary>
        /// Reports the downloads left by an earlier run (PendingUpdatesDetected), then downloads
        /// again those that its handlers did not cancel.
        /// </summary>
        public void ResumePendingUpdates()
        {
            var manifests = new List<Manifest>();
            foreach (string folder in GetPendingFolders())
            {
                string manifestFile = Path.Combine(folder, ManifestFileName);
                if (!File.Exists(manifestFile))
                {
                    continue;
                }
                using (FileStream fs = File.OpenRead(manifestFile))
                {
                    manifests.Add(new Manifest((UpdateInfo) new DataContractSerializer(typeof(UpdateInfo)).ReadObject(fs)));
                }
            }
            if (manifests.Count == 0)
            {
                return;
            }

            Raise(PendingUpdatesDetected, new PendingUpdatesDetectedEventArgs(manifests.ToArray()));

            foreach (Manifest manifest in manifests.Where(m => Directory.Exists(GetTaskFolder(m.ManifestId))))
            {
                _downloader.BeginDownload(CreateTask(manifest));
            }
        }

        private UpdaterTask CreateTask(Manifest manifest)
        {
            var task = new UpdaterTask(manifest, Path.Combine(GetTaskFolder(manifest.ManifestId), FilesFolderName));
            lock (_sync)
            {
                _tasks[manifest.ManifestId] = task;
            }
            return task;
        }

        private void RemoveTask(Guid manifestId)
        {
            lock (_sync)
            {
                _tasks.Remove(manifestId);
            }
            string folder = GetTaskFolder(manifestId);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        private string GetTaskFolder(Guid manifestId)
        {
            return Path.Combine(_downloadRoot, manifestId.ToString("N"));
        }

        private string[] GetPendingFolders()
        {
            return Directory.Exists(_downloadRoot) ? Directory.GetDirectories(_downloadRoot) : new string[0];
        }

        /// <summary>
        /// The type is looked up by its full name in this assembly, or by its assembly-qualified
        /// name elsewhere.
        /// </summary>
        private static IActivationProcessor CreateProcessor(string typeName)
        {
            Type type = typeof(ApplicationUpdaterManager).Assembly.GetType(typeName) ?? Type.GetType(typeName, true);
            return (IActivationProcessor) Activator.CreateInstance(type);
        }

        private void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}
