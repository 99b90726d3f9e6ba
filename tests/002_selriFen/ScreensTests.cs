using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using CymeVel.SQLServerDatabaseBackup.BackupConfiguration;
using JalraNia.Configuration;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.TaskScheduler;
using IBardClient.WPF_Model;
using IBardClient.WPF_Model.Objects;
using MiddleLayerSubsystems.Crypt;
using Moq;
using RalvoRix.Paths;
using selriFen.Commands;
using selriFen.Infrastructure;
using selriFen.MODEL.Standard;
using selriFen.VIEW_MODEL.Items.TaskScheduler;
using selriFen.VIEW_MODEL.Workspace.Items;
using selriFen.WPF_Model.Services;
using selriFen.WPF_ViewModels.ViewModels;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.DBBackupVMs;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.FilesBackupVMs;
using selriFen.WPF_ViewModels.ViewModels.Workspace;
using ServiceClientCommon;
using Utils;
using Xunit;

namespace Tests.Screens
{
    /// <summary>
    /// The client's tabs as plain view models: the containers are set up as AppInitializer and
    /// AfterLoginService do, with the service's facades as mocks.
    /// </summary>
    [Collection("ClientContainers")]
    public class ScreensTests
    {
        readonly Mock<IServiceFacade> _facade = new Mock<IServiceFacade> { DefaultValue = DefaultValue.Mock };

        public ScreensTests()
        {
            var controller = new ContainerController();
            ModelContainer.Init(controller);
            VMContainer.Init(controller);
            ModelContainer.RegisterInstance(_facade.Object);
            ModelContainer.RegisterInstance(new Mock<IServiceAdministrator> { DefaultValue = DefaultValue.Mock }.Object);
            ModelContainer.RegisterService<SettingsService, SettingsService>();
            ModelContainer.RegisterInstance(new RemoteActionsService());
        }

        [Fact]
        public void SecurityTabRefusesAnEmptyCurrentPassword()
        {
            // SecurityVM.Inject reads the key state from the facade's CryptingProperties, a class
            // that can't be mocked: the view model is used without it, as its command checks first.
            var security = new SecurityVM();
            string message = security["OldPassword"];
            security.ChangePasswordCommand.Execute(null);

            Assert.True(security.ErrorCollection.HasError);
            _facade.Verify(f => f.ChangePassword(It.IsAny<string>(), It.IsAny<string>()), Times.Never());
        }

        [Fact]
        public void DatabaseWizardStepHasAnErrorUntilADatabaseIsTicked()
        {
            var steps = new DBBackupVMsContainer();
            steps.DatabasesVm.Open();
            Assert.True(steps.DatabasesVm.ErrorCollection.HasError);

            steps.DatabasesVm.SelectedDB.Add(new DatabaseEntry("sales"));
            Assert.False(steps.DatabasesVm.ErrorCollection.HasError);
        }

        [Fact]
        public void DataTabAddsAFolderToTheSelectedRemoteFolder()
        {
            // The data tab's commands as DataInIBardVM builds them; the descriptor function gives
            // the shared always-can-execute descriptor.
            var queries = new Mock<IUserQueriesFacade>();
            var actions = new Mock<IUserActionsFacade>();
            var gui = new Mock<IGuiProvider>();
            var handle = new Mock<IFileSystemHandle>();
            var idPath = new InternalPath(new ulong[] { 5, 7 });
            IBardVisualRemotePath path = IBardVisualRemotePath.Wrap(IBardVisualRemotePath.FullPrefix).Combine("home").Combine("docs");
            handle.Setup(h => h.GetInternalPath()).Returns(idPath);
            queries.Setup(q => q.ObtainFileSystemHandle(path)).Returns(handle.Object);
            gui.Setup(g => g.ShowAddElementDialog()).Returns("new folder");

            RemoteFileCommands commands = null;
            commands = new RemoteFileCommands(null, null, actions.Object, queries.Object, gui.Object, p => commands.AlwaysCanExecuteDescriptor);
            RemoteFileCommand addFolder = commands[RemoteFileCommandTag.AddFolder];
            RemoteFileCommand.Result outcome = null;
            addFolder.Executed += (sender, args) => outcome = args.Outcome;

            Assert.True(addFolder.CanExecute(path));
            addFolder.Execute(path, false);

            actions.Verify(a => a.CreateFolder(idPath, "new folder", JalraNia.FunctionalSubsystems.Crypt.EncryptionType.none), Times.Once());
            Assert.True(outcome.Succeeded);
            Assert.Equal("new folder", outcome.State);
            handle.Verify(h => h.Dispose(), Times.Once());
        }

        [Fact]
        public void DataTabRenamesTheSelectedRemoteFile()
        {
            var queries = new Mock<IUserQueriesFacade>();
            var actions = new Mock<IUserActionsFacade>();
            var gui = new Mock<IGuiProvider>();
            var handle = new Mock<IFileSystemHandle>();
            var element = new Mock<IFileSystemElement>();
            var idPath = new InternalPath(new ulong[] { 5, 7 });
            IBardVisualRemotePath path = IBardVisualRemotePath.Wrap(IBardVisualRemotePath.FullPrefix).Combine("home").Combine("old.txt");
            element.Setup(e => e.Name).Returns("old.txt");
            handle.Setup(h => h.GetElement()).Returns(element.Object);
            handle.Setup(h => h.GetInternalPath()).Returns(idPath);
            queries.Setup(q => q.ObtainFileSystemHandle(path)).Returns(handle.Object);
            gui.Setup(g => g.ShowRenameElementDialog("old.txt")).Returns("new.txt");
            actions.Setup(a => a.RenameWithIBardWithGui(null, idPath, "new.txt", It.IsAny<GuiProviderContext>())).Returns(true);

            RemoteFileCommands commands = null;
            commands = new RemoteFileCommands(null, null, actions.Object, queries.Object, gui.Object, p => commands.AlwaysCanExecuteDescriptor);
            RemoteFileCommand rename = commands[RemoteFileCommandTag.Rename];
            RemoteFileCommand.Result outcome = null;
            rename.Executed += (sender, args) => outcome = args.Outcome;
            rename.Execute(path, false);

            actions.Verify(a => a.RenameWithIBardWithGui(null, idPath, "new.txt", It.IsAny<GuiProviderContext>()), Times.Once());
            Assert.True(outcome.Succeeded);
            Assert.Equal("new.txt", outcome.State);
        }

        [Fact]
        public void DataTabAsksBeforeDeletingAFileWithANonEmptyFolder()
        {
            // A plain file first, then a folder holding a file: the folder calls for confirmation.
            var queries = new Mock<IUserQueriesFacade>();
            var actions = new Mock<IUserActionsFacade>();
            var gui = new Mock<IGuiProvider>();
            var filePath = new InternalPath(new ulong[] { 5, 7 });
            var folderPath = new InternalPath(new ulong[] { 5, 8 });
            var fileHandle = new Mock<IFileSystemHandle>();
            fileHandle.Setup(h => h.GetInternalPath()).Returns(filePath);
            fileHandle.Setup(h => h.GetElement()).Returns(Mock.Of<IFile>(f => f.Name == "a.txt"));
            var folder = Mock.Of<IDirectory>(d => d.Name == "docs" && d.Files == new List<IFile> { Mock.Of<IFile>() } && d.Subdirectories == new List<IDirectory>());
            var folderHandle = new Mock<IFileSystemHandle>();
            folderHandle.Setup(h => h.GetInternalPath()).Returns(folderPath);
            folderHandle.Setup(h => h.GetElement()).Returns(folder);
            folderHandle.Setup(h => h.GetContents()).Returns(folder);
            queries.Setup(q => q.ObtainFileSystemHandle(filePath)).Returns(fileHandle.Object);
            queries.Setup(q => q.ObtainFileSystemHandle(folderPath)).Returns(folderHandle.Object);
            gui.Setup(g => g.ShowYesNoDialog(It.IsAny<string>())).Returns(YesNoDialogResult.No);

            RemoteFileCommands commands = null;
            commands = new RemoteFileCommands(null, null, actions.Object, queries.Object, gui.Object, p => commands.AlwaysCanExecuteDescriptor);
            commands[RemoteFileCommandTag.Delete].Execute(new List<InternalPath> { filePath, folderPath }, false);

            gui.Verify(g => g.ShowYesNoDialog(It.IsAny<string>()), Times.Once());
            actions.Verify(a => a.DeleteFromIBard(It.IsAny<FolderChildrenIdsGroup>(), It.IsAny<GuiProviderContext>()), Times.Never());
        }

        [Fact]
        public void RecommendTabOpensBeforeItsPageAndIsLoadedOncePageHasLoaded()
        {
            // The tab's browser reports its page (IsWebLoaded) on the UI thread only after the open has returned.
            var recommend = new RecommendVM();
            var loaded = new ManualResetEventSlim();
            recommend.AllDataLoaded += (sender, args) => loaded.Set();

            Assert.True(Task.Run(() => recommend.Open()).Wait(TimeSpan.FromSeconds(10)));
            Assert.False(loaded.Wait(200));
            recommend.IsWebLoaded = true;

            Assert.True(loaded.Wait(TimeSpan.FromSeconds(10)));
            Assert.True(recommend.IsLoaded);
        }

        [Fact]
        public void SettingsTabSavesAnUploadLimitAndNoneForASwitchedOffDirection()
        {
            // The connection settings panel of the settings tab, opened as the tab opens it, on the
            // settings service of the service's facade.
            var profile = new ProfileConfiguration { UploadLimit = 8, DownloadLimit = 128 };
            _facade.Setup(f => f.ProfileConfiguration).Returns(profile);
            var settings = new SettingsService();
            settings.Inject(new Mock<IServiceAdministrator>().Object, _facade.Object);
            var connection = new ConnectionSettingsVM();
            connection.Inject(settings);
            connection.Open();
            // A stored limit under the slider's floor was raised to 16 on opening.
            Assert.Equal(16, profile.UploadLimit);
            Assert.Equal(128, profile.DownloadLimit);

            connection.UploadLimitLevel = 6;
            connection.IsDownloadLimitDisabled = true;
            connection.SaveLimitsCommand.Execute(null);

            Assert.Equal(64, profile.UploadLimit);
            Assert.Equal(0, profile.DownloadLimit);
        }

        [Fact]
        public void ProxyTabCanCancelAndRestoreAfterOpening()
        {
            var administrator = new Mock<IServiceAdministrator> { DefaultValue = DefaultValue.Mock };
            var proxy = new ProxySettingsVM();
            proxy.Inject(administrator.Object, null);
            proxy.Open();

            Assert.True(proxy.CancelCommand.CanExecute(null));
            Assert.True(proxy.RestoreSettingsCommand.CanExecute(null));
        }

        [Fact]
        public void SettingsTabSavesTheOtherSettingsButNotAComputerNameItMarksInvalid()
        {
            // The tab reads the name in the background: held until the tab has opened, that read
            // leaves the loaded state (Save disabled) last, as on a slow service.
            var opened = new ManualResetEventSlim();
            var remote = new Mock<JalraNia.RemoteCommunication.IRemoteUserSettings>();
            remote.SetupGet(r => r.ComputerName).Returns(() => { opened.Wait(); return "Office PC"; });
            _facade.Setup(f => f.UserActionsFacade.GetRemoteUserSettings()).Returns(remote.Object);
            _facade.Setup(f => f.ProfileConfiguration).Returns(new ProfileConfiguration());
            _facade.Setup(f => f.Credentials).Returns(new IBardCore.IB24Credentials("anna@example.com", "secret", "S-1-5-21-1", new object()));
            var administrator = new Mock<IServiceAdministrator> { DefaultValue = DefaultValue.Mock };
            administrator.Setup(a => a.GetDefaultProfile(It.IsAny<string>())).Returns((IBardCore.IB24Credentials)null);
            var service = new SettingsService();
            service.Inject(administrator.Object, _facade.Object);
            // The name change resolves the log-in service, which takes the GUI provider.
            ModelContainer.RegisterInstance(new Mock<IGuiProvider>().Object);
            // Injected by hand (the container's look at its WPF members fails under Mono) and opened
            // as the menu's settings entry opens it.
            var settings = new SettingsVM();
            settings.Inject(service, null, _facade.Object, administrator.Object);
            settings.Open();
            opened.Set();
            Assert.True(SpinWait.SpinUntil(() => settings.ComputerName != null && !settings.SaveCommandVM.CanExecute, TimeSpan.FromSeconds(10)));

            settings.ComputerName = "bad/name";
            settings.AllowRemoteLogout = true;
            Assert.NotNull(settings["ComputerName"]);
            settings.SaveCommandVM.Command.Execute(null);
            Assert.True(SpinWait.SpinUntil(() => !settings.SaveCommandVM.IsBusy, TimeSpan.FromSeconds(10)));

            _facade.Verify(f => f.UserActionsFacade.SetComputerName(It.IsAny<string>(), It.IsAny<string>()), Times.Never());
            _facade.Verify(f => f.UserActionsFacade.SetAllowRemoteLogout(true), Times.Once());
        }

        [Fact]
        public void SecurityTabChangesThePasswordWithTheTypedValues()
        {
            // No key is set and no key path remembered: the crypting properties of a user whose
            // store file does not exist.
            var user = new Mock<ILoggedUserContext>();
            user.Setup(u => u.CryptingStoreKeyFilePath).Returns(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
            _facade.Setup(f => f.CryptingProperties).Returns(new CryptingProperties(user.Object, null));
            var settings = new SettingsService();
            settings.Inject(new Mock<IServiceAdministrator>().Object, _facade.Object);
            var security = new SecurityVM();
            security.Inject(settings);

            security.OldPassword = "old secret";
            security.NewPassword1 = "new secret";
            security.NewPassword2 = "new secret";
            // The view validates each field as it binds it.
            foreach (string field in new[] { "OldPassword", "NewPassword1", "NewPassword2" })
                Assert.Equal("", security[field]);
            Exception shown = Record.Exception(() => security.ChangePasswordCommand.Execute(null));

            // The "password changed" box after the change is a WindowViewModel, whose WindowState
            // field type (PresentationFramework) does not load under Mono: that is the only failure
            // allowed, and it comes after the change.
            Assert.True(shown == null || shown is TypeLoadException, shown?.ToString());
            _facade.Verify(f => f.ChangePassword("old secret", "new secret"), Times.Once());
            Assert.Equal("", security.OldPassword);
            Assert.Equal("", security.NewPassword2);
        }

        [Fact]
        public void ProfileTabRefreshShowsTheProfileTheServiceGivesNow()
        {
            var before = new Mock<JalraNia.RemoteCommunication.IUserProfile>();
            before.Setup(p => p.Name).Returns("Anna");
            var after = new Mock<JalraNia.RemoteCommunication.IUserProfile>();
            after.Setup(p => p.Name).Returns("Anne");
            _facade.Setup(f => f.UserActionsFacade.GetUserProfile()).Returns(before.Object);
            var users = new UserService();
            users.Inject(_facade.Object, null);
            var profile = new selriFen.VIEW_MODEL.Workspace.UserProfileVM();
            profile.Inject(users, _facade.Object);
            var loaded = new ManualResetEventSlim();
            profile.AllDataLoaded += (sender, args) => loaded.Set();
            profile.Open();
            Assert.True(loaded.Wait(TimeSpan.FromSeconds(10)));

            _facade.Setup(f => f.UserActionsFacade.GetUserProfile()).Returns(after.Object);
            profile.RefreshProfileCommand.Execute(null);

            _facade.Verify(f => f.UserActionsFacade.RefreshUserProfile(), Times.Once());
            Assert.Equal("Anne", profile.Name);
        }

        [Fact]
        public void TaskListFileBackupWizardAddsTheTaskWithTheChosenScheduleAndFilter()
        {
            // TasksVM.AddFilesBackupCommand opens FilesBackupWizardVM, and its schedule and filter
            // steps open tab view models that inject the main window's view model: all are window
            // view models, whose WindowState (PresentationFramework) does not load under Mono. The
            // local step runs, the other steps' choices are put where they leave them, and the
            // finish calls what FilesBackupWizardVM.OnFinish calls.
            var daily = new Mock<IScheduleDescriptor>();
            daily.Setup(d => d.ProfileId).Returns(3);
            var wizard = new FilesBackupWizardObject
            {
                ResultSelectedPath = IBardVisualRemotePath.FullPrefix + "/home",
                RemoteAction = RemoteContentAction.Backup,
                SelectedSchedule = new ScheduleDescriptorVM(daily.Object, 0),
                SelectedFilter = new FilterVM(new FilterData(4, true)),
            };
            var local = new LocalLocationVM { CommonObject = wizard };
            local.Open();
            local.Validate();
            // No local folder picked yet: the first step refuses to go on.
            Assert.True(local.ErrorCollection.HasError);
            local.Roots = new[] { Path.GetTempPath() };
            Assert.False(local.ErrorCollection.HasError);
            var handle = new Mock<IFileSystemHandle>().Object;
            _facade.Setup(f => f.UserQueriesFacade.ObtainFileSystemHandle(It.IsAny<IBardVisualRemotePath>())).Returns(handle);
            ModelContainer.Resolve<RemoteActionsService>().DoAction(wizard, wizard.Roots, null, false);

            _facade.Verify(f => f.TaskManagementFacade.AddFilesBackupTasks(handle,
                It.Is<NewFilesBackupParams>(p => p.ScheduleId == 3 && p.FilterId == 4), It.IsAny<GuiProviderContext>(),
                It.Is<IBardLocalPath[]>(paths => paths.Length == 1)), Times.Once());
            _facade.Verify(f => f.SynchronizationDatabase.SetSchedule(It.IsAny<ISynchronizationRoot>(), 3), Times.Once());
            _facade.Verify(f => f.UserActionsFacade.SynchronizeNow(It.IsAny<IBardLocalPath>(), It.IsAny<GuiProviderContext>()), Times.Once());
        }

        [Fact]
        public void FileWizardFilterStepKeepsItsFilterWhenTheViewClearsTheSelectionButNotARemovedOne()
        {
            _facade.Setup(f => f.SynchronizationDatabase.GetAllFilters())
                .Returns(new ProfiledItemsCollection<FilterData> { new FilterData(1, true), new FilterData(4, false) });
            // The step's first open builds its filters tab up in the container, which also injects
            // the main window's view model, a window view model that does not load under Mono: the
            // tab is given to the step with its filters service, as that build-up gives it.
            var tab = new selriFen.WPF_ViewModels.ViewModels.Workspace.FiltersVM();
            tab.Inject(ModelContainer.RegisterService<FiltersService, FiltersService>());
            tab.Open();
            var wizard = new FilesBackupWizardObject();
            var step = new selriFen.WPF_ViewModels.ViewModels.WizardVMs.FilesBackupVMs.FiltersVM { CommonObject = wizard };
            step.GetType().GetField("_filtersVM", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(step, tab);
            step.SelectedFilter = step.FiltersList[1];

            // WPF writes null to the list's bound SelectedItem when its selection is cleared.
            step.SelectedFilter = null;

            Assert.True(step.Validate());
            step.OnLeaveStep();
            Assert.Equal(4, wizard.SelectedFilter.ProfileId);

            // Removed, the chosen filter leaves the list, and WPF writes null for it: the step has an
            // error until another filter is chosen, so OK does not add the task with the removed one.
            step.RemoveFilterCommand.Execute(null);
            step.SelectedFilter = null;

            Assert.True(step.ErrorCollection.HasError);
            step.SelectedFilter = step.FiltersList[0];
            Assert.False(step.ErrorCollection.HasError);
        }

        [Fact]
        public void SchedulesTabSavesANamedScheduleAndRefusesAnUnnamedOne()
        {
            // BaseSchedulesVM edits in ScheduleEditVM, a window view model that does not load under
            // Mono: the schedule it edits (ScheduleVM) is saved as the add command saves it.
            var standard = new Mock<IScheduleDescriptor>();
            standard.Setup(d => d.IsDefaultProfile).Returns(true);
            standard.Setup(d => d.Name).Returns("Default");
            _facade.Setup(f => f.ScheduleFacade.GetSchedulesDescriptors()).Returns(new[] { standard.Object });
            // Registered and opened as AfterLoginService does; the container injects the facade.
            SchedulesService schedules = ModelContainer.RegisterService<SchedulesService, SchedulesService>();
            schedules.Open();
            var edited = new ScheduleVM(schedules.CreateNewSchedule());

            Assert.NotNull(edited["Name"]);
            Assert.Throws<ConstraintsNotSatisfiedException>(() => schedules.Add(edited.Schedule));
            _facade.Verify(f => f.ScheduleFacade.Persist(It.IsAny<Schedule>()), Times.Never());

            edited.Name = "Nightly";
            var stored = new Mock<IScheduleDescriptor>();
            stored.Setup(d => d.Name).Returns("Nightly");
            stored.Setup(d => d.ProfileId).Returns(9);
            _facade.Setup(f => f.ScheduleFacade.GetSchedulesDescriptors()).Returns(new[] { standard.Object, stored.Object });
            Assert.Same(stored.Object, schedules.Add(edited.Schedule));
            _facade.Verify(f => f.ScheduleFacade.Persist(It.Is<Schedule>(s => s.Name == "Nightly" && s.Triggers.Count == 1)), Times.Once());
            Assert.Contains(stored.Object, schedules.AllSchedules);
        }

        [Fact]
        public void SchedulesTabRemovingAScheduleMovesItsDatabaseTaskToTheServerSchedule()
        {
            var nightly = Mock.Of<IScheduleDescriptor>(d => d.ProfileId == 9 && d.Name == "Nightly");
            var server = Mock.Of<IDatabaseServerTask>(t => t.Server == "SQL01" && t.ScheduleId == 9);
            var database = Mock.Of<IDatabaseBackupTask>(t => t.Server == "SQL01" && t.ScheduleId == 9);
            _facade.Setup(f => f.ScheduleFacade.GetSchedulesDescriptors()).Returns(new[] { nightly });
            _facade.Setup(f => f.SQLServerBackup.BackupConfiguration.GetAllServerTasks()).Returns(new List<IDatabaseServerTask> { server });
            _facade.Setup(f => f.SQLServerBackup.BackupConfiguration.GetAllTasksFromServer("SQL01")).Returns(new List<IDatabaseBackupTask> { database });
            SchedulesService schedules = ModelContainer.RegisterService<SchedulesService, SchedulesService>();
            schedules.Open();

            schedules.Remove(nightly);

            // Schedule id 0: the database follows its server task, which takes the default schedule.
            _facade.Verify(f => f.ScheduleFacade.SetScheduleForTask(database, 0, It.IsAny<bool>()), Times.Once());
            Assert.DoesNotContain(nightly, schedules.AllSchedules);
        }

        [Fact]
        public void TaskListEditOnAServerRowOpensItsSettingsWindowWhoseOkSavesTheServerTask()
        {
            // A SQL Server task with one database, as the service keeps them; the tab lists them after
            // the services open as AfterLoginService opens them.
            IBardVisualRemotePath path = IBardVisualRemotePath.Wrap(IBardVisualRemotePath.FullPrefix + "/SQL");
            IDatabaseServerTask server = ServerBackupTask.CreateNewBackupTask("SQL01", AuthenticationType.SQLServer, null, null, path, 2, true, false, false, 3, 7, 1);
            IDatabaseBackupTask database = DatabaseBackupTask.CreateNewBackupTask("SQL01", "sales", AuthenticationType.SQLServer, null, null, path, "tmp", 2, true, false, 8);
            _facade.Setup(f => f.ScheduleFacade.GetSchedulesDescriptors())
                .Returns(new[] { Mock.Of<IScheduleDescriptor>(d => d.ProfileId == 1), Mock.Of<IScheduleDescriptor>(d => d.ProfileId == 2) });
            _facade.Setup(f => f.SynchronizationDatabase.GetAllFilters())
                .Returns(new ProfiledItemsCollection<FilterData> { new FilterData(1, true), new FilterData(4, false) });
            _facade.Setup(f => f.SQLServerBackup.Enabled).Returns(true);
            _facade.Setup(f => f.SQLServerBackup.BackupConfiguration.GetAllTasks()).Returns(new List<IDatabaseBackupTask> { database });
            _facade.Setup(f => f.SQLServerBackup.BackupConfiguration.GetServerTask("SQL01")).Returns(server);
            _facade.Setup(f => f.Credentials).Returns(new IBardCore.IB24Credentials("anna@example.com", "secret", "S-1-5-21-1", new object()));
            ModelContainer.RegisterService<SchedulesService, SchedulesService>().Open();
            ModelContainer.RegisterService<FiltersService, FiltersService>().Open();
            ModelContainer.RegisterService<BackupTasksService, BackupTasksService>().Open();
            var tasks = VMContainer.Resolve<TasksVM>();
            tasks.Open();
            var row = (TaskSQLServerVM)tasks.Items.Single();

            // The window's view model is a WindowViewModel, whose WindowState (PresentationFramework)
            // does not load under Mono: that failure is the window being opened.
            Assert.IsType<TypeLoadException>(Record.Exception(() => tasks.EditTaskCommand.Execute(row)));
            // The window's fields write to the row, and its OK saves the row.
            row.CurrentSchedule = row.SQLServerSchedules[1];
            row.CurrentFilter = row.FilesFilters[1];
            row.Login = "backup";
            row.Password = "new secret";
            row.Save();

            _facade.Verify(f => f.SQLServerBackup.BackupConfiguration.UpdateServerBackupTask(
                It.Is<IDatabaseServerTask>(t => t.ScheduleId == 2 && t.UpdateFilterId == 4 && t.CredentialsId == 7)), Times.Once());
            _facade.Verify(f => f.CredentialsStore.SaveCredential(It.Is<OrdinaryCredentials>(c => c.User == "backup" && c.Password == "new secret"), 7), Times.Once());
            // The database's backup logs in with its own entry, which takes the new login too.
            _facade.Verify(f => f.CredentialsStore.SaveCredential(It.Is<OrdinaryCredentials>(c => c.User == "backup" && c.Password == "new secret"), 8), Times.Once());
        }
    }

    public class TrayIconAnimationTests
    {
        private sealed class RecordingController : selriFen.WPF_View.Icons.AnimationController
        {
            public int Changes;

            public override void OnIconChanged(System.Drawing.Icon icon)
            {
                Interlocked.Increment(ref Changes);
            }
        }

        [Fact]
        public void AnimationStoppedRightAfterItsStartEndsBeforeStopReturns()
        {
            // The tray's icon connector starts the animation when the view model's starts, and
            // stops it when the view model's stops, which can follow at once.
            var controller = new RecordingController();
            var icon = new selriFen.WPF_View.Icons.AnimatedIcon(null, new System.Drawing.Icon[3], 20, true);

            controller.StartAnimation(icon, TimeSpan.FromSeconds(30));
            controller.StopAnimation();
            int changes = controller.Changes;
            Thread.Sleep(300);

            Assert.False(controller.IsAnimationInProgress);
            Assert.Equal(changes, controller.Changes);
        }
    }
}
