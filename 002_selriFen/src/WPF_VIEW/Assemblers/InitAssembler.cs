/*
 * Builds the application's window set at startup by running assemblers and pairing each window
 * type with its view model through ViewContainer, strictly in the order written. Assembly makes
 * every call in sequence, so registrations made by an earlier assembler are already in the
 * container when later ones run. It ends by loading a XAML resource dictionary and registering the
 * category list it holds.
 */
using System;
using System.Windows;
using WpfUtil;
using WpfUtil.Helpers;
using selriFen.WPF_View.Views;
using selriFen.WPF_View.Views.Assemblers.PreLoad;
using selriFen.WPF_View.Views.Workspace.Assemblers;
using selriFen.WPF_ViewModels.ViewModels;
using selriFen.WPF_ViewModels.ViewModels.Workspace.Items.Lists;
using selriFen.VIEW_MODEL.DialogBoxes;
using selriFen.WPF_VIEW.DialogBoxes;
using selriFen.Infrastructure;

namespace selriFen.WPF_View.Assemblers
{
    /// <summary>
    /// First controller in cascade. Init all windows.
    /// </summary>
    public class InitAssembler
    {
        /// <summary>
        /// Init all windows.
        /// </summary>
        public void Assembly()
        {
            ViewContainer.SimpleRegisterAndRunAssembler<AppAssembler>();
            ViewContainer.SimpleRegisterAndRunAssembler<PreLoadAssembler>();

            #region NewVersionWindow registration
            ViewContainer.AssemblyWindowAndVM<NewVersionInfoWindow, NewVersionWindowVM>();
            #endregion

            // TaskbarIconAssembler registers the TaskbarIcon and IconConnector instances in
            // ViewContainer and runs the balloon tip and context menu assemblers, so anything that
            // resolves those types must come after this call.
            ViewContainer.SimpleRegisterAndRunAssembler<TaskbarIconAssembler>();

            #region LoginWindow registration end TaskbarIconAssembler
            ViewContainer.AssemblyWindowAndVM<LoginWindow, LoginVM>();
            #endregion

            #region MainWindow registration
            ViewContainer.AssemblyWindowAndVM<MainWindow, MainWindowVM>();
            ViewContainer.SimpleRegisterAndRunAssembler<AfterLoginAssembler>();
            #endregion

            // Unlike its neighbours, this call passes an explicit null in the second-argument
            // slot, the one that carries a setup action for the WebBrowserWindow below.
            ViewContainer.AssemblyWindowAndVM<RenameFileWindow, RenameOrAddFileVM>(null);
            ViewContainer.AssemblyWindowAndVM<FilesOverwriteQuery, FilesOverwriteQueryVM>();
            ViewContainer.AssemblyWindowAndVM<FileExceedsQuotaDialog, FileExceedsQuotaDialogVM>();
            ViewContainer.AssemblyWindowAndVM<OverwriteBlockingElementsInfoWindow, OverwriteBlockingElementsInfoWindowVM>();
            ViewContainer.AssemblyWindowAndVM<RegistrationWindow, RegistrationWindowVM>();
            ViewContainer.AssemblyWindowAndVM<RemoteLogoutWindow, RemoteLogoutVM>();
            ViewContainer.AssemblyWindowAndVM<AnotherProcessUseAPIWindow, AnotherProcessUseAPIVM>();
            ViewContainer.AssemblyWindowAndVM<ScheduleEditWindow, selriFen.VIEW_MODEL.Windows.ScheduleEditVM>();
            ViewContainer.AssemblyWindowAndVM<RemoteContentWindow, selriFen.VIEW_MODEL.Windows.RemoteContentWindowVM>();
            ViewContainer.AssemblyWindowAndVM<ConfigureSQLServerWindow, selriFen.VIEW_MODEL.Windows.ConfigureSQLServerWindowVM>();
            // SetBinding with a string path builds a binding that resolves UserMessage.MessageURL
            // against the window's DataContext and feeds it to URLProperty.
            ViewContainer.AssemblyWindowAndVM<WebBrowserWindow, MessagesWindowVM>(w => w.SetBinding(WebBrowserWindow.URLProperty, "UserMessage.MessageURL"));
            ViewContainer.AssemblyWindowAndVM<PropertiesWindow, selriFen.WPF_ViewModels.PropertiesVM>();
            ViewContainer.AssemblyWindowAndVM<VersioningWindow, selriFen.WPF_ViewModels.ViewModels.Workspace.ModalWindows.VersioningWindowVM>();
            ViewContainer.AssemblyWindowAndVM<ShareFileWindow, selriFen.WPF_ViewModels.ViewModels.Workspace.ModalWindows.ShareFileVM>();
            ViewContainer.AssemblyWindowAndVM<FilePermissionsWindow, selriFen.WPF_ViewModels.ViewModels.Workspace.ModalWindows.FilePermissionsVM>();
            // The same WizardWindow type is paired with three different wizard view models, one
            // per call.
            ViewContainer.AssemblyWindowAndVM<selriFen.WPF_View.Views.Wizards.WizardWindow, selriFen.WPF_ViewModels.ViewModels.WizardVMs.FilesBackupVMs.FilesBackupWizardVM>();
            ViewContainer.AssemblyWindowAndVM<selriFen.WPF_View.Views.Wizards.WizardWindow, selriFen.VIEW_MODEL.Wizards.NetworkBackupVMs.NetworkBackupWizardVM>();
            ViewContainer.AssemblyWindowAndVM<selriFen.WPF_View.Views.Wizards.WizardWindow, selriFen.VIEW_MODEL.Wizards.FilesSynchronizationVM.FilesSynchronizationWizardVM>();
            RegisterCategoriesList();
        }

        private void RegisterCategoriesList()
        {
            var menuItemsDictionary = new ResourceDictionary();
            // Setting Source loads the XAML right away from the clientApp assembly's resources, so
            // a wrong path throws here during startup.
            menuItemsDictionary.Source = new Uri("/clientApp;component/WPF_View/Workspace/Data/MainWindowMenuItems.xaml", UriKind.RelativeOrAbsolute);
           
            // The indexer gives null for a missing key and the as cast gives null for an entry of
            // another type; in either case null is what gets registered below.
            Categories categoriesList = menuItemsDictionary["CategoriesList"] as Categories;

            ViewContainer.RegisterInstance(categoriesList);
        }
    }
}
