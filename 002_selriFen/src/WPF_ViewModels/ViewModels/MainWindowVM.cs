/*
 * Main window view model that keeps a menu of categories and subitems in step with login state and
 * switches the displayed workspace when a subitem's command runs. On first open it registers the
 * categories list, finds the database backup subitem and attaches commands, which also collects
 * the items whose enabled state is managed. ChangeStateOfCategories relies on that collected list
 * and backup subitem. Swapping workspaces closes the old view model and opens the new one, showing
 * a loading indicator until the new one raises AllDataLoaded. Login service events raise change
 * notifications for CurrentLogin.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using selriFen.Infrastructure;
using selriFen.MODEL.Helpers;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels.Workspace;
using selriFen.WPF_ViewModels.ViewModels.Workspace.Items.Lists;
using selriFen.WPF_ViewModels.ViewModels.Workspace.Action;
using selriFen.WPF_Model.Services;
using Unity;
using ServiceClientCommon;
using Utils;
using selriFen.WPF_VIEW.Helpers;

namespace selriFen.WPF_ViewModels.ViewModels
{
	public class MainWindowVM: WindowViewModel, IDeviceChangeReciver
	{
		private bool _lastLoggedIn;
		private bool _lastConnected;
		private Categories _categoriesList;
		private BaseViewModel _activeWorkspace;
		private MenuSubitemVM _dbBackupMenuSubitemVM;
		private LoginService _loginService;
		private IDeviceChangeReciverService _deviceChangeReciverService;
		private ICommand _showDiskCommand;
		private ICommand _openWWWCommand;
		private ICommand _logoutCommand;
		private ICommand _exitCommand;

		public MainWindowVM()
		{
			RebindOnOpen = false;
			// _loginService is assigned only by Inject after construction, so the constructor
			// resolves the service from the container itself.
			var loginService = ModelContainer.Resolve<LoginService>();
			loginService.LogingSuccessful += LoginStateChanged;
			loginService.LogingOut += LoginStateChanged;
		}

		/// <summary>
		/// Refreshes enabled states first, then shows StatusVM and selects its menu subitem if one
		/// names that type.
		/// </summary>
		public void SwitchToDefaultTab()
		{
			ChangeStateOfCategories();
		    SwitchToTab(typeof(StatusVM));
		}

		/// <summary>
		/// Forwards to the base property so PromptInstallOfNewVersion can cancel opening the
		/// window.
		/// </summary>
		internal bool CancelOpen
		{
			get { return base.CancelOpen; }
			set
			{
				base.CancelOpen = value;
			}
		}

		private void LoginStateChanged(object sender, EventArgs e)
		{
			//if login state change i must inform view that callables
			OnPropertyChanged("CurrentLogin");
		}

		public string CurrentLogin
		{
			get
			{
				var loginService = ModelContainer.Resolve<LoginService>();

				// Returns null when no credentials exist, for example before any login.
				if (loginService != null && loginService.Credentials != null)
				{
					return loginService.Credentials.Login;
				}

				return null;
			}
		}

		private bool _loadingWorkspaceVisible = true;
		/// <summary>
		/// Filled by CreateCommands with every category and only those subitems that received a
		/// command; DisableCategoriesIfNotLogged walks this list.
		/// </summary>
		private readonly List<MenuItemBase> _allMenuItemBases = new List<MenuItemBase>();

		protected override void OnFirstOpen()
		{
			ViewContainer.RegisterInstance(CategoriesList);

			ExtractSpecialMenuSubitemVM();

            CreateCommands(CategoriesList);
		}

	    protected override void OnOpen()
		{
			ChangeStateOfCategories();
			PromptInstallOfNewVersion();
		}

	    private void PromptInstallOfNewVersion()
	    {
	        var newVersionWindowVM = VMContainer.Resolve<NewVersionWindowVM>();
            newVersionWindowVM.OpenDialog();

	        var dialogResult = newVersionWindowVM.DialogResult;
	        // DialogResult is a nullable bool, so only an explicit true cancels the open and exits
	        // the application through DispatcherExt.
	        if (dialogResult != null && dialogResult.Value)
	        {
	            CancelOpen = true;
	            DispatcherExt.Invoke(new Action(() => VMContainer.Resolve<AppVM>().Exit()), new object[0]);
	        }
	    }

	    private void ExtractSpecialMenuSubitemVM()
		{
			foreach (var category in CategoriesList)
			{
				var menuSubitemVMs = category.MenuItems;

				foreach (var menuSubitemVM in menuSubitemVMs)
				{
                    // A subitem matches if either its workspace name or its pre-open name is the
                    // backup wizard type; if several match, the last one found is kept.
                    if ((menuSubitemVM.ViewModelName != null && menuSubitemVM.ViewModelName.Equals(typeof(DBBackupWizardActionVM).FullName))
					    ||
					    (menuSubitemVM.PreOpenModelName != null && menuSubitemVM.PreOpenModelName.Equals(typeof(DBBackupWizardActionVM).FullName)))
					{
						_dbBackupMenuSubitemVM = menuSubitemVM;
					}
				}
			}
		}

		public void SwitchToTab(Type type)
		{
			// Builds the view model for the given type, then activates it and highlights its menu
			// entry.
			SwitchToTab(InstantiateAndBuildVMByType(type));
		}

		private void SwitchToTab(BaseViewModel activeWorkspace)
		{
			ActiveWorkspace = activeWorkspace;

			string viewModelFullName = activeWorkspace.GetType().FullName;

			foreach (var category in CategoriesList)
			{
				var menuSubitemVMs = category.MenuItems;

				foreach (var menuSubitemVM in menuSubitemVMs)
				{
                    // Only ViewModelName is compared with the runtime type name, so an item known
                    // only by PreOpenModelName is never selected here; every matching subitem is
                    // selected and its category expanded.
                    if (menuSubitemVM.ViewModelName != null && menuSubitemVM.ViewModelName.Equals(viewModelFullName))
					{
						category.SetSelectedItemAndExpand(menuSubitemVM);
					}
				}
			}
		}

		private void ChangeStateOfCategories()
		{
			var connectionStateWatcherVM = VMContainer.Resolve<ConnectionStateWatcherVM>();

				DisableCategoriesIfNotLogged();
				ChangeEnabledStateOfSpecialMenuItems();

		    _lastLoggedIn = IsLoggedIn;
			_lastConnected = connectionStateWatcherVM.IsConnected;
		}

		private void ChangeEnabledStateOfSpecialMenuItems()
		{
			if (IsLoggedIn)
			{
				var serviceFacade = ModelContainer.Resolve<IServiceFacade>();

				// Enabled only when the facade exposes SQLServerBackup and it reports Enabled; a
				// null SQLServerBackup gives false.
				_dbBackupMenuSubitemVM.IsEnabled = serviceFacade.SQLServerBackup != null ?
				   serviceFacade.SQLServerBackup.Enabled : false;
			}
		}

		private void DisableCategoriesIfNotLogged()
		{
			var isLoggedIn = IsLoggedIn;

			foreach (var menuItemBase in _allMenuItemBases)
			{
				// Logged in enables every collected item; logged out leaves enabled only items
				// with IsAvailableInUnloggedState true.
				menuItemBase.IsEnabled = isLoggedIn || menuItemBase.IsAvailableInUnloggedState;
			}

			// IsLoggedIn is computed, so the view is told explicitly to re-read it.
			OnPropertyChanged("IsLoggedIn");
		}

	    private void CreateCommands(Categories categoriesList)
		{
			foreach (var item in categoriesList)
			{
				_allMenuItemBases.Add(item);

				foreach (var subItem in item.MenuItems)
				{
                    // A subitem gets a command either when it opens a workspace and names a view
                    // model, or when it does not and names a pre-open model; other subitems get no
                    // command and stay out of _allMenuItemBases.
                    if ((subItem.OpenWorkspace && !string.IsNullOrEmpty(subItem.ViewModelName)) || (!subItem.OpenWorkspace && !string.IsNullOrEmpty(subItem.PreOpenModelName)))
					{
						_allMenuItemBases.Add(subItem);

                        var selectViewCommand = new SelectViewCommand(this, subItem, subItem.ViewModelName, subItem.PreOpenModelName, subItem.OpenWorkspace);
						subItem.Command = selectViewCommand;
					}
				}
			}
		}

		public bool IsLoggedIn
		{
			get
			{
				return _loginService.LoginState == LoginState.Logged;
			}
		}

		public Categories CategoriesList
		{
			get
			{
				// Resolved from ViewContainer on first read and cached afterwards.
				if (_categoriesList == null)
				{
					_categoriesList = ViewContainer.Resolve<Categories>();
				}
				return _categoriesList;
			}
			private set { _categoriesList = value; }
		}

		public bool LoadingWorkspaceVisible
		{
			get { return _loadingWorkspaceVisible; }
			set
			{
				_loadingWorkspaceVisible = value;
				OnPropertyChanged("LoadingWorkspaceVisible");
			}
		}

		public BaseViewModel ActiveWorkspace
		{
			get { return _activeWorkspace; }
			set
			{
				var oldViewModel = _activeWorkspace;

				// Assigning the current workspace again does nothing, so it is not closed and
				// reopened.
				if (oldViewModel != value)
				{
					// The loader stays visible until the new workspace raises AllDataLoaded.
					LoadingWorkspaceVisible = true;

					_activeWorkspace = value;

					if (oldViewModel != null)
					{
						oldViewModel.IsVisible = false;
						// Unsubscribing before Close keeps a late AllDataLoaded from the old
						// workspace from hiding the loader.
						oldViewModel.AllDataLoaded -= _activeWorkspace_AllDataLoaded;
						oldViewModel.Close();
					}

					if (_activeWorkspace != null)
					{
						// Subscribing before Open catches data that finishes loading during Open
						// itself.
						_activeWorkspace.AllDataLoaded += _activeWorkspace_AllDataLoaded;
						_activeWorkspace.Open();
					}

				    OnPropertyChanged("ActiveWorkspace");

				    // Trims the process working set after each workspace change.
				    MemoryUtils.ReleaseCurrProcWorkingSet();
				}
			}
		}

		private void _activeWorkspace_AllDataLoaded(object sender, EventArgs e)
		{
			(sender as BaseViewModel).IsVisible = true;
			LoadingWorkspaceVisible = false;
		}

		/// <summary>
		/// Unity calls this method after construction to supply both services.
		/// </summary>
		[InjectionMethod]
		public void Inject(LoginService loginService, IDeviceChangeReciverService deviceChangeReciverService)
		{
			_loginService = loginService;
			_deviceChangeReciverService = deviceChangeReciverService;
		}

		#region IDeviceChangeReciver Members

		public void DeviceChanged()
		{
			_deviceChangeReciverService.DeviceChanged();
		}

		#endregion

		#region Commands and binding

		#region ShowIBardDiskCommand

        private bool canRun = true;

		public ICommand ShowIBardDiskCommand
		{
			get
			{
				// LazyInit builds the command on first read and returns the cached instance
				// afterwards.
				return LazyInit(ref _showDiskCommand,
				   () => new RelayCommand(
                       param =>
					   {
                           // canRun is false while the virtual drive is shown, so the command's
                           // CanExecute reports false during that call.
                           canRun = false;
					       AppStarter.ShowVirtualDrive();
                           canRun = true;
					   }, a =>  canRun ));
			}
		}

		#endregion

		#region OpenWWWCommand

		public ICommand OpenWWWCommand
		{
			get
			{
				return LazyInit(ref _openWWWCommand,
				   () => new RelayCommand(
					   param =>
					   {
						   // Opens the site through the service facade, using the current GUI
						   // context.
						   ModelContainer.Resolve<IServiceFacade>().UserActionsFacade.OpenWWW(WpfGuiProvider.CurrentContext);
					   }));
			}
		}

		#endregion

		#region LogoutCommand

		public ICommand LogoutCommand
		{
			get
			{
				return LazyInit(ref _logoutCommand,
				   () => new RelayCommand(
					   param =>
					   {
						   var loginVM = VMContainer.Resolve<LoginVM>();
						   loginVM.Logout();
					   }));
			}
		}

		#endregion

		#region ExitCommand

		public ICommand ExitCommand
		{
			get
			{
				return LazyInit(ref _exitCommand,
				   () => new RelayCommand(
					   param =>
					   {
						   var appVm = VMContainer.Resolve<AppVM>();
						   appVm.Exit();
					   }));
			}
		}

		#endregion

		#endregion
	}
}
