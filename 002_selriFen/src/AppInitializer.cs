/*
 * Starts the application: Init gives one ContainerController to the model, view-model and view
 * containers, then runs the pre-init and init services, view models and assemblers. RunApp moves
 * the containers to after-login mode, opens AppVM and reopens LoginVM on each Logout. The two
 * events forward subscriptions to AutoUpdaterService.
 */
using selriFen.Infrastructure;
using selriFen.WPF_Model.Services;
using selriFen.WPF_View.Assemblers;
using selriFen.WPF_View.Views.Assemblers;
using selriFen.WPF_ViewModels.ViewModels;
using Unity;
using System;
using selriFen.MODEL.Standard;

namespace selriFen
{
	public class AppInitializer
	{
		private readonly App _app;
		private ContainerController _containerController;

		public AppInitializer()
		{
			_app = new App();
		}

		/// <summary>
		/// The containers are set up first because DoPreInitVMActions registers MessageBoxVM
		/// through VMContainer.
		/// </summary>
		public void Init()
		{
			InitContainers();
			DoPreInitActions();
			DoInitActions();
		}

		private void InitContainers()
		{
			_containerController = new ContainerController();
			ModelContainer.Init(_containerController);
			VMContainer.Init(_containerController);
			ViewContainer.Init(_containerController);
		}

		private void DoPreInitActions()
		{
			var service = new PreInitService();
			service.Start();

			DoPreInitVMActions();

			var assembler = new PreInitAssembler(_app);
			assembler.Assembly();
		}

		private void DoPreInitVMActions()
		{
			VMContainer.RegisterViewModel<MessageBoxVM, MessageBoxVM>();
		}

		private void DoInitActions()
		{
			var initService = new InitService();
			initService.Open();

			var initVm = new InitVM();
			initVm.Open();

			var assembler = new InitAssembler();
			assembler.Assembly();
		}

		/// <summary>
		/// Init must run first, because this uses the _containerController that InitContainers
		/// creates.
		/// </summary>
		public void RunApp()
		{
			SetToNormalMode();
			var appVm = VMContainer.Instance.Resolve<AppVM>();
			// On logout the after-login container is disposed and replaced by a fresh child, then
			// LoginVM is resolved and opened; the handler stays attached for later logouts.
			appVm.Logout += (sender, args) => {
				ClearAfterLoginData();
				var loginVm = VMContainer.Resolve<LoginVM>();
				loginVm.Open();
			};
			appVm.Open();
		}

		private void ClearAfterLoginData()
		{
			_containerController.ClearAfterLoginData();
			var assembler = ModelContainer.Resolve<WindowVMConnector>();
			assembler.ClearAfterLoginData();
		}

		private void SetToNormalMode()
		{
			_containerController.SetToAfterLoginMode();
			var assembler = ModelContainer.Resolve<WindowVMConnector>();
			assembler.SetToAfterLoginMode();
		}

		/// <summary>
		/// Each add or remove resolves AutoUpdaterService from ModelContainer and passes the
		/// handler to its event of the same name; nothing is stored here.
		/// </summary>
		public event EventHandler<EventArgs> RestartRequest
		{
			add
			{
				ModelContainer.Resolve<AutoUpdaterService>().RestartRequest += value;
			}
			remove
			{
				ModelContainer.Resolve<AutoUpdaterService>().RestartRequest -= value;
			}
		}


		public event EventHandler<EventArgs> CancelRestart
		{
			add
			{
				ModelContainer.Resolve<AutoUpdaterService>().CancelRestart += value;
			}
			remove
			{
				ModelContainer.Resolve<AutoUpdaterService>().CancelRestart -= value;
			}
		}
	}
}
