using System.Linq;
using System.Windows;
using Ookii.Dialogs.Wpf;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.FilesBackupVMs;

namespace selriFen.WPF_View.Views.Wizards
{
    /// <summary>
    /// The window of the step-by-step wizards (files backup, network backup, files synchronization):
    /// the current step and the buttons that move between steps.
    /// </summary>
    public partial class WizardWindow : Window
    {
        public WizardWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The local step: the folder the user picks is added to the step's roots; the synchronization
        /// wizard's step keeps one folder, which the pick replaces.
        /// </summary>
        private void AddFolderButton_Click(object sender, RoutedEventArgs e)
        {
            var step = (LocalLocationVM)((FrameworkElement)sender).DataContext;
            var folderDialog = new VistaFolderBrowserDialog { Description = step.Title };
            if (folderDialog.ShowDialog() != true)
                return;
            var synchronizationStep = step as VIEW_MODEL.Wizards.FilesSynchronizationVM.FilesSynchronizationVM;
            if (synchronizationStep != null)
                synchronizationStep.LocalFolder = folderDialog.SelectedPath;
            else
                step.Roots = (step.Roots ?? new string[0]).Concat(new[] { folderDialog.SelectedPath }).ToArray();
        }
    }
}
