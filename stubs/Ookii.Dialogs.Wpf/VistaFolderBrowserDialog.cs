// Stand-in for Ookii.Dialogs.Wpf (the real library is not served here): a small working
// replacement with only the members the client calls. It shows the WinForms folder browser
// (Windows only; under Mono, WPF/WinForms dialogs are not expected to run).
using System.Windows.Forms;

namespace Ookii.Dialogs.Wpf
{
    /// <summary>
    /// Folder picker: Description is the text above the tree, SelectedPath the start folder
    /// and, after OK, the chosen one.
    /// </summary>
    public class VistaFolderBrowserDialog
    {
        public string Description { get; set; } = string.Empty;

        public string SelectedPath { get; set; } = string.Empty;

        /// <summary>True after OK, false after Cancel.</summary>
        public bool? ShowDialog()
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.Description = Description;
                dialog.SelectedPath = SelectedPath;
                dialog.ShowNewFolderButton = true;
                if (dialog.ShowDialog() != DialogResult.OK)
                    return false;
                SelectedPath = dialog.SelectedPath;
                return true;
            }
        }
    }
}
