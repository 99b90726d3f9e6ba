using RalvoRix.Paths;

namespace selriFen.WPF_ViewModels.Utils
{
    /// <summary>
    /// Remote paths as the settings screens show them.
    /// </summary>
    public static class PathHelper
    {
        /// <summary>
        /// A stored remote path in its parsed, normal form; throws for a malformed path.
        /// </summary>
        public static string FormatUri(string remotePath)
        {
            return new IBardVisualRemotePath(remotePath).FullPath;
        }
    }
}
