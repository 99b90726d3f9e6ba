/*
 * Code-behind for a WPF user control that passes checkbox state changes on to its FilesBackupVM
 * data context. It also implements the dispose pattern, with overridable managed and unmanaged
 * cleanup hooks. A flag makes sure that cleanup runs only once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using selriFen.WPF_ViewModels.ViewModels.Workspace;

namespace selriFen.WPF_View.Views.Workspace
{
    public partial class FilesBackupTab : UserControl, IDisposable
    {
        bool disposed = false;

        
        public FilesBackupTab()
        {
            InitializeComponent();
        }





        #region UI event handlers

        private void MultiStateCheckbox_FileStateChanged(object sender, RoutedEventArgs e)
        {
            var viewmodel = this.DataContext as FilesBackupVM;
            // If the DataContext is null or is not a FilesBackupVM, the change is ignored.
            if (viewmodel != null)
            {
                viewmodel.SelectionChanged();
            }
        }

        #endregion



        #region Dispose implementation
        private void Dispose(bool disposing)
        {
            // With this flag set, a second Dispose call does nothing.
            if(!disposed)
            {
                if(disposing)
                {
                    // After an explicit Dispose, the finalizer is suppressed, so it does not run
                    // Dispose(false) later.
                    GC.SuppressFinalize(this);
                    ManagedCleanup();
                }
                // This runs on both paths, so the finalizer path runs only the unmanaged hook.
                UnmanagedCleanup();

                disposed = true;
            }
        }

        protected virtual void ManagedCleanup() { }
        protected virtual void UnmanagedCleanup() { }

        public void Dispose()
        {
            Dispose(true);
        }

        ~FilesBackupTab()
        {
            Dispose(false);
        }
        #endregion
    }
}
