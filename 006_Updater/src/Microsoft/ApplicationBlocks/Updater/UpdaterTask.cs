namespace Microsoft.ApplicationBlocks.Updater
{
    /// <summary>
    /// A manifest being downloaded or activated, with the folder its files are downloaded to.
    /// </summary>
    public class UpdaterTask
    {
        public UpdaterTask(Manifest manifest, string downloadFilesBase)
        {
            Manifest = manifest;
            DownloadFilesBase = downloadFilesBase;
        }

        public Manifest Manifest { get; private set; }

        public string DownloadFilesBase { get; private set; }
    }
}
