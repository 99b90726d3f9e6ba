using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.ApplicationBlocks.Updater.VersionService;

namespace Microsoft.ApplicationBlocks.Updater
{
    /// <summary>
    /// One update offered by the version service: its version, the files to download and the
    /// activation steps that deploy them.
    /// </summary>
    public class Manifest
    {
        private readonly UpdateInfo _info;

        public Manifest(UpdateInfo info)
        {
            if (info == null) throw new ArgumentNullException("info");
            _info = info;
            Files = new FileManifestCollection(info.FilesBase,
                (info.Files ?? new FileEntry[0]).Select(f => new FileManifest(f.Source, f.Transient)));
            Application = new ApplicationManifest();
        }

        /// <summary>
        /// The service's answer this manifest was made from; stored with a pending download.
        /// </summary>
        internal UpdateInfo Info
        {
            get { return _info; }
        }

        public Guid ManifestId
        {
            get { return _info.ManifestId; }
        }

        public string Version
        {
            get { return _info.Version; }
        }

        public string Description
        {
            get { return _info.Description; }
        }

        public bool IsMajorUpgrade
        {
            get { return _info.IsMajorUpgrade; }
        }

        public bool CanDownloadNow
        {
            get { return _info.CanDownloadNow; }
        }

        public TimeSpan DownloadRetryTimeSpan
        {
            get { return _info.DownloadRetryTimeSpan; }
        }

        public ActivationProcessor[] ActivationProcessors
        {
            get { return _info.ActivationProcessors ?? new ActivationProcessor[0]; }
        }

        /// <summary>
        /// Set by the host when the update is to be activated; activation of a manifest not to be
        /// applied completes without success and changes nothing.
        /// </summary>
        public bool Apply { get; set; }

        public FileManifestCollection Files { get; private set; }

        public ApplicationManifest Application { get; private set; }
    }

    public class ApplicationManifest
    {
        /// <summary>
        /// Folder the application was deployed to; set by the activation processors.
        /// </summary>
        public string Location { get; set; }
    }

    public class FileManifest
    {
        public FileManifest(string source, bool transient)
        {
            Source = source;
            Transient = transient;
        }

        /// <summary>
        /// Path relative to the collection's Base, and to the download and target folders.
        /// </summary>
        public string Source { get; private set; }

        /// <summary>
        /// A transient file is downloaded but not deployed.
        /// </summary>
        public bool Transient { get; private set; }
    }

    public class FileManifestCollection : IEnumerable<FileManifest>
    {
        private readonly List<FileManifest> _files;

        public FileManifestCollection(string baseAddress, IEnumerable<FileManifest> files)
        {
            Base = baseAddress;
            _files = new List<FileManifest>(files);
        }

        public string Base { get; private set; }

        public int Count
        {
            get { return _files.Count; }
        }

        public FileManifest this[int index]
        {
            get { return _files[index]; }
        }

        public IEnumerator<FileManifest> GetEnumerator()
        {
            return _files.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
