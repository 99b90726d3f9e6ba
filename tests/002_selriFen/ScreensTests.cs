using System;
using System.Threading;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.TaskScheduler;
using IBardClient.WPF_Model.Objects;
using Moq;
using RalvoRix.Paths;
using selriFen.Commands;
using selriFen.Infrastructure;
using selriFen.MODEL.Standard;
using selriFen.VIEW_MODEL.Items.TaskScheduler;
using selriFen.WPF_Model.Services;
using selriFen.WPF_ViewModels.ViewModels;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.FilesBackupVMs;
using selriFen.WPF_ViewModels.ViewModels.Workspace;
using ServiceClientCommon;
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
            ModelContainer.RegisterInstance(new SettingsService());
            ModelContainer.BuildUp(ModelContainer.Resolve<SettingsService>());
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
        public void DataTabRenamesTheSelectedRemoteFile()
        {
            // The data tab's commands as DataInIBardVM builds them; the descriptor function
            // gives the shared always-can-execute descriptor, as a selected element would.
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

            Assert.True(rename.CanExecute(path));
            rename.Execute(path, false);

            actions.Verify(a => a.RenameWithIBardWithGui(null, idPath, "new.txt", It.IsAny<GuiProviderContext>()), Times.Once());
            Assert.True(outcome.Succeeded);
            Assert.Equal("new.txt", outcome.State);
            handle.Verify(h => h.Dispose(), Times.Once());
        }
    }
}
