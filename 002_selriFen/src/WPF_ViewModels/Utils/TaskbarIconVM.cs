/*
 * View model for the tray icon: it picks the icon image, tooltip text, visibility, balloon tip and
 * progress popup, and routes icon clicks to the login or main window. Login events from the
 * injected LoginService create a new popup and show it on login, and drop and hide it on logout. A
 * left click opens the login window when not logged in, otherwise the main window on the tab
 * chosen by OnLeftClickAction. Visible and Visibility are two views of one field and notify each
 * other.
 */
using System;
using System.Windows;
using System.Windows.Input;
using JalraNia.HighLevelLogic;
using Language;
using Unity;
using selriFen.Infrastructure;
using selriFen.WPF_Model.Services;
using selriFen.WPF_ViewModels.ViewModels;
using selriFen.WPF_ViewModels.ViewModels.ContextMenu;
using selriFen.WPF_ViewModels.ViewModels.Icons;
using selriFen.WPF_ViewModels.ViewModels.Workspace;

namespace selriFen.WPF_ViewModels.Utils
{
	public class TaskbarIconVM : BaseViewModel
	{
		private LoginService _loginService;
		private string _toolTipText = ThemeAppSettings.Default.ApplicationName;
		private bool _showPopup;
		private ICommand _onLeftClickCommand;
		private bool _visible;
		private IconVM _iconVM;
		private BalloonTipVM _balloonTipVM;
		private PopupToolTipVM _popupVM;
		private OnClickAction _onClickAction;

		/// <summary>
		/// Resolving the balloon tip right after registering it means BalloonTip has a value from
		/// registration onward.
		/// </summary>
		protected override void OnRegister()
		{
			VMContainer.RegisterViewModel<BalloonTipVM, BalloonTipVM>();
			_balloonTipVM = VMContainer.Resolve<BalloonTipVM>();

			VMContainer.RegisterViewModel<ContextMenuVM, ContextMenuVM>();
		}

		protected override void OnOpen()
		{
			Visibility = Visibility.Visible;
			// Through the IconVM setter this also stops any animation on the previous icon.
			IconVM = IconVMsStorage.DisabledIconVM;
		}

		protected override void OnFirstOpen()
		{
			base.OnFirstOpen();
		}

		public void SetWarningOverlay(bool isVisible)
		{
			// Only icons of the warning-capable type have an overlay, so for any other icon this
			// call does nothing.
			var iconWithWarningVM = IconVM as IconWithPossiblyWarningVM;
			if (iconWithWarningVM != null)
				iconWithWarningVM.IsWarningVisible = isVisible;
		}

		/// <summary>
		/// Unity calls this method while building the instance, which ties popup creation and
		/// removal to login and logout.
		/// </summary>
		[InjectionMethod]
		public void Inject(LoginService loginService)
		{
			_loginService = loginService;
			_loginService.LogingSuccessful += _loginService_LogingEnded;
			_loginService.LogingOut += _loginService_LogingOut;
		}

		private void _loginService_LogingOut(object sender, EventArgs args)
		{
			PopupVM = null;
			ShowPopup = false;
		}

		private void _loginService_LogingEnded(object sender, LogingEndedEventArgs e)
		{
			// Each successful login builds and opens a fresh popup rather than reusing the last
			// one.
			var popup = new PopupToolTipVM();
			popup.Open();
			PopupVM = popup;
			ShowPopup = true;
		}

		#region Commands

		#region OnClickCommand

		public ICommand OnLeftClickCommand
		{
			get {
				// The command is built on first read and cached, and it can always execute.
				return _onLeftClickCommand ?? (_onLeftClickCommand = new RelayCommand(param =>
				{
					OpenMainWindow();
				}, param => true));
			}
		}

		private void OpenMainWindow()
		{
			var loginService = ModelContainer.Resolve<LoginService>();
			var loginVM = VMContainer.Resolve<LoginVM>();
			var mainVM = VMContainer.Resolve<MainWindowVM>();

			// Both windows are set to Normal first, so a minimized window is restored before
			// whichever one is opened.
			loginVM.WindowState = WindowState.Normal;
			mainVM.WindowState = WindowState.Normal;

			// Example: with OpenErrorCollectingTab while logged in, the main window opens on the
			// error-collecting tab and the action resets to OpenProgressPopup, so the next click
			// opens the default tab. A login state other than NotLogged or Logged opens nothing.
			switch (OnLeftClickAction)
			{
				case OnClickAction.OpenProgressPopup:
					if (loginService.LoginState == LoginState.NotLogged)
					{
						loginVM.Open();
					}
					else if (loginService.LoginState == LoginState.Logged)
					{
						mainVM.Open();
						mainVM.SwitchToDefaultTab();
					}
					break;
				case OnClickAction.OpenErrorCollectingTab:
					if (loginService.LoginState == LoginState.NotLogged)
					{
						loginVM.Open();
					}
					else if (loginService.LoginState == LoginState.Logged)
					{
						mainVM.Open();
						mainVM.SwitchToTab(typeof(ErrorCollectingVM));
					}
					OnLeftClickAction = OnClickAction.OpenProgressPopup;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		#endregion

		#region OnDoubleClickCommand

		public ICommand OnDoubleClickCommand
		{
			get {
				// A new command is built on each read; it runs the same logic as the left click.
				return new RelayCommand(param =>
				{
					OpenMainWindow();
				}, param => true);
			}
		}

		#endregion

		#endregion

		#region Events

		#region PopupVM

		public PopupToolTipVM PopupVM
		{
			get { return _popupVM; }
			set
			{
				_popupVM = value;

				if (value != null)
				{
					// Any property change on the popup is relayed as changes to both percentages,
					// so bindings re-read them.
					_popupVM.PropertyChanged += (a, b) =>
					{
						OnPropertyChanged("DownloadPercentage");
						OnPropertyChanged("UploadPercentage");
					};
				}

				OnPropertyChanged("PopupVM");
			}
		}

		#endregion

		public event EventHandler<ValueChangedEventArgs<bool>> ShowPopupChanged;

		private void OnShowPopupChanged(bool oldValue, bool newValue)
		{
			if (ShowPopupChanged != null)
				ShowPopupChanged(this, new ValueChangedEventArgs<bool>(oldValue, newValue));
		}

		#endregion

		public int UploadPercentage
		{
			get
			{
				return 0;
			}
		}

		public int DownloadPercentage
		{
			get
			{
				return 0;
			}
		}

		public bool ShowPopup
		{
			get { return _showPopup; }
			set
			{
				// Both values go to ShowPopupChanged, which is raised even when the value does not
				// change.
				var oldValue = _showPopup;
				_showPopup = value;
				OnShowPopupChanged(oldValue, _showPopup);
				OnPropertyChanged("ShowPopup");
			}
		}

		#region AnimatedIconVM

		public IconVM IconVM
		{
			get { return _iconVM; }
			set
			{
				// The new value must not be null, because SetStatic is called on it.
				if (_iconVM != null)
				{
					var animatedIconVM = _iconVM as AnimatedIconVM;
					if (animatedIconVM != null)
						animatedIconVM.StopAnimation();
				}
				_iconVM = value;
				_iconVM.SetStatic();
				OnPropertyChanged("IconVM");
			}
		}

		#endregion
		
		public string ToolTipText
		{
			get { return _toolTipText; }
			set
			{
				_toolTipText = value;
				OnPropertyChanged("ToolTipText");
			}
		}

		public bool Visible
		{
			get { return _visible; }
			set
			{
				_visible = value;
				OnPropertyChanged("Visible");
				OnPropertyChanged("Visibility");
			}
		}

		public Visibility Visibility
		{
			// Example: with _visible false this reads Hidden, never Collapsed.
			get { return !_visible ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible; }
			set {
				// Any value other than Visible, including Collapsed, stores false and then reads
				// back as Hidden.
				_visible = value == System.Windows.Visibility.Visible ? true : false;
				OnPropertyChanged("Visibility");
				OnPropertyChanged("Visible");
			}
		}

		#region BalloonTipVM

		public BalloonTipVM BalloonTip
		{
			get { return _balloonTipVM; }
		}

		#endregion

		public OnClickAction OnLeftClickAction
		{
			get { return _onClickAction; }
			set
			{
				_onClickAction = value;
				OnPropertyChanged("OnLeftClickAction");
			}
		}

		internal void PopupClosed()
		{
			// The popup is closed but the reference is kept; only logout clears PopupVM.
			if (_popupVM != null)
				_popupVM.Close();
		}
	}
}
