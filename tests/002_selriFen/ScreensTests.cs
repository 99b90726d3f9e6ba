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
    }
}
