/*
 * Sets up the tray icon declared in this dictionary under the key TaskbarIcon by giving it the
 * main icon and one shared popup. It then follows the taskbar icon view model's ShowPopupChanged
 * event to attach or detach that popup, and unsubscribes when the application exits.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Hardcodet.Wpf.TaskbarNotification;
using selriFen.Infrastructure;
using selriFen.WPF_VIEW.Helpers;
using selriFen.WPF_View.Icons;
using selriFen.WPF_View.Icons.Resources;
using selriFen.WPF_ViewModels.Utils;
using JalraNia.HighLevelLogic;

namespace selriFen.WPF_View.Icons {
	public partial class TaskbarIconDictionary:ResourceDictionary {
		readonly TaskbarIconPopup popup = new TaskbarIconPopup();
		public TaskbarIconDictionary() {
			InitializeComponent();
			CodeBehindInitTaskbarIcon();

			var taskbarIconVM = VMContainer.Resolve<TaskbarIconVM>();
			taskbarIconVM.ShowPopupChanged += TaskbarIconDictionary_ShowPopupChanged;
			Application.Current.Exit += Application_Exit;
		}

		void Application_Exit(object sender, ExitEventArgs e) {
			var taskbarIconVM = VMContainer.Resolve<TaskbarIconVM>();
			taskbarIconVM.ShowPopupChanged -= TaskbarIconDictionary_ShowPopupChanged;
		}

		void TaskbarIconDictionary_ShowPopupChanged(object sender, ValueChangedEventArgs<bool> e) {
			// Swaps the popup through the dispatcher because TrayPopup belongs to a UI element;
			// null leaves the icon with no popup while the instance is kept for later.
			DispatcherExt.Invoke(new Action(() => {
				var taskbarIcon = (TaskbarIcon)this["TaskbarIcon"];
				taskbarIcon.TrayPopup = e.NewValue
					? popup
					: null;
			}));
		}

		void CodeBehindInitTaskbarIcon() {
			var taskbarIcon = (TaskbarIcon)this["TaskbarIcon"];
			taskbarIcon.Icon = IconsStorage.MainIcon.StaticIcon; 
			taskbarIcon.TrayPopup = popup;
		}

		void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e) {
			// System.Timers raises Elapsed on a pool thread, so the close is sent to the popup's
			// own dispatcher.
			DispatcherExt.Invoke(popup.Dispatcher, new Action(() => {
				popup.IsOpen = false;
			}), null);
		}

		void TaskbarIcon_MouseEnter(object sender, MouseEventArgs e) {
		}
	}
}
