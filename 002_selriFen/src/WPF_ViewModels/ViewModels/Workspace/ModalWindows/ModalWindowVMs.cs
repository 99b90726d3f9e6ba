using JalraNia.FunctionalSubsystems.CachedFileSystem;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace.ModalWindows
{
    /// <summary>
    /// Sharing of a remote file or folder.
    /// </summary>
    public class ShareFileVM : WindowViewModel
    {
        public string IBardPath { get; set; }
    }

    /// <summary>
    /// The versions of a remote file.
    /// </summary>
    public class VersioningWindowVM : WindowViewModel
    {
        public string FileName { get; set; }

        public string IBardPath { get; set; }
    }

    /// <summary>
    /// The permissions of a remote element.
    /// </summary>
    public class FilePermissionsVM : WindowViewModel
    {
        public IFileSystemHandle Handle { get; private set; }

        public void OpenDialog(IFileSystemHandle handle)
        {
            Handle = handle;
            OpenDialog();
        }
    }
}
