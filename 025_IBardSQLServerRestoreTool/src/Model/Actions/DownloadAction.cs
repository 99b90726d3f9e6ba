using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using galraRix.Api;
using IBardSQLServerRestoreTool.ViewModel;
using RalvoRix.Paths;

namespace IBardSQLServerRestoreTool.Model.Actions
{
    /// <summary>
    /// Downloads one backup file from the account into the temporary download folder of the
    /// settings step. A backup the service uploaded compressed (a zip holding the .bak) is unpacked
    /// there; LocalPath is the file to restore from.
    /// </summary>
    class DownloadAction : BaseAction
    {
        static readonly byte[] ZipSignature = { 0x50, 0x4B, 0x03, 0x04 };

        readonly IBardVisualRemotePath _remotePath;
        readonly IGalraRix _api;

        public DownloadAction(string description, IBardVisualRemotePath remotePath, IGalraRix api)
            : base(description)
        {
            _remotePath = remotePath;
            _api = api;
        }

        public string LocalPath { get; private set; }

        protected override void Execute()
        {
            string folder = VMsContainer.GetVM<SettingsSelectionStepVM>().TemporaryDownloadFolder;
            string localPath = Path.Combine(folder, _remotePath.GetFileName());
            _api.Download(_remotePath.FullPath, localPath);
            LocalPath = IsZip(localPath) ? Unzip(localPath) : localPath;
        }

        static bool IsZip(string path)
        {
            var head = new byte[ZipSignature.Length];
            using (var stream = File.OpenRead(path))
            {
                return stream.Read(head, 0, head.Length) == head.Length && head.SequenceEqual(ZipSignature);
            }
        }

        static string Unzip(string zipPath)
        {
            try
            {
                string target;
                using (ZipArchive archive = ZipFile.OpenRead(zipPath))
                {
                    ZipArchiveEntry entry = archive.Entries.First(e => e.Name.Length > 0);
                    target = Path.Combine(Path.GetDirectoryName(zipPath), entry.Name);
                    entry.ExtractToFile(target, true);
                }
                File.Delete(zipPath);
                return target;
            }
            catch (Exception e)
            {
                throw new Exception(Properties.Resources.ZipFileDecompressErrorInfo, e);
            }
        }
    }
}
