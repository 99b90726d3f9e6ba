using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Hardcodet.Wpf.TaskbarNotification;
using selriFen.Infrastructure;
using selriFen.WPF_View.ContextMenu;
using selriFen.WPF_View.Icons;
using selriFen.WPF_View.Icons.Asemblers;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels.Icons;
using Unity;

namespace selriFen.WPF_View.Assemblers
{
    /// <summary>
    /// Connects taskbar icon vm
    /// </summary>
    public class TaskbarIconAssembler : BaseAssembler
    {
        /// <summary>
        /// The taskbar icon VM
        /// </summary>
        private TaskbarIconVM _taskbarIconVM;

        /// <summary>
        /// The taskbar icon
        /// </summary>
        private TaskbarIcon _taskbarIcon;

        /// <summary>
        /// The taskbar popup
        /// </summary>
        private UIElement _taskbarPopup;

        /// <summary>
        /// The animation controller
        /// </summary>
        private AnimationController _animationController;

        /// <summary>
        /// The connector
        /// </summary>
        private IconConnector _iconConnector;

        /// <summary>
        /// Gets the icon connector.
        /// </summary>
        /// <value>The icon connector.</value>
        public IconConnector IconConnector => _iconConnector;

        /// <summary>
        /// The context menu
        /// </summary>
        private System.Windows.Controls.ContextMenu _contextMenu;

        /// <summary>
        /// The icons
        /// </summary>
        private static readonly TaskbarIconDictionary _taskbarIconDictionary;

        /// <summary>
        /// Initializes static members of the <see cref="TaskbarIconAssembler"/> class.
        /// </summary>
        static TaskbarIconAssembler()
        {
            // Created once per type, so every assembler instance takes the icon from the same
            // dictionary.
            _taskbarIconDictionary = new TaskbarIconDictionary();
        }

        /// <summary>
        /// Init all components.
        /// </summary>
        public override void Assembly()
        {
            // The balloon and context-menu assemblers run before the taskbar icon exists. They
            // must not need it until their events fire.
            ViewContainer.SimpleRegisterAndRunAssembler<BalloonTipAssembler>();
            ViewContainer.SimpleRegisterAndRunAssembler<WPF_View.ContextMenu.ContextMenuAssembler>();

            _taskbarIcon = (TaskbarIcon)_taskbarIconDictionary["TaskbarIcon"];

            // Registered so that BalloonTipAssembler can resolve the icon when a balloon is
            // requested.
            ViewContainer.RegisterInstance(_taskbarIcon);
            _taskbarIcon.DataContext = _taskbarIconVM;
            _taskbarPopup = _taskbarIcon.TrayPopup;
            var popup = _taskbarPopup as Popup;
            // The tray popup from the dictionary must be a Popup. Otherwise startup fails here.
            if (popup == null)
            {
                throw new Exception("Error while creating popup");
            }

            _taskbarIcon.PreviewTrayPopupOpen += delegate { };

            // The popup's DataContext is set again on every open.
            _taskbarIcon.TrayPopupOpen += (a, b) =>
            {
                popup.DataContext = _taskbarIconVM;
            };

            popup.Closed += (a, b) =>
            {
                if (popup == null)
                {
                    throw new ArgumentNullException("_taskbarIconVM");
                }
                // Tells the view-model each time the popup closes.
                _taskbarIconVM.PopupClosed();
            };

            _animationController = new TaskbarIconAnimationController(_taskbarIcon);
            _iconConnector = new IconConnector(_animationController, _taskbarIcon);
            // Registered so that other code can connect further icon view-models to this tray
            // icon.
            ViewContainer.RegisterInstance(_iconConnector);

            // Icons are connected before the view-model opens, so any Setted event raised from
            // then on already updates the tray icon.
            ConnectIconVMsWithIcons();
            _taskbarIconVM.Open();

            _contextMenu = ViewContainer.Instance.Resolve<System.Windows.Controls.ContextMenu>();
            _taskbarIcon.ContextMenu = _contextMenu;
        }

        /// <summary>
        /// Connects the icon VMs with icons.
        /// </summary>
        private void ConnectIconVMsWithIcons()
        {
            IconConnector.Connect(IconVMsStorage.DisabledIconVM, IconsStorage.DisabledIcon);
            IconConnector.Connect(IconVMsStorage.LogingInProgressIconVM, IconsStorage.LogingInProgressIcon);
            IconConnector.Connect(IconVMsStorage.MainIconVM, IconsStorage.MainIcon);
        }

        #region Event handlers

        /// <summary>
        /// Handles the MouseLeftButtonDown event of the TaskbarIcon control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void TaskbarIcon_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The sender must be a TaskbarIcon whose DataContext is a TaskbarIconVM. Otherwise the
            // casts throw InvalidCastException.
            var sdr = (TaskbarIcon)sender;
            var taskbarIconVM = (TaskbarIconVM)(sdr).DataContext;
            var onLeftClickCommand = taskbarIconVM.OnLeftClickCommand;

            onLeftClickCommand.Execute(null);
        }

        #endregion

        #region Injections

        /// <summary>
        /// Injecteds the specified taskbar icon VM.
        /// </summary>
        /// <param name="taskbarIconVM">The taskbar icon VM.</param>
        [InjectionMethod]
        public void Inject(TaskbarIconVM taskbarIconVM)
        {
            _taskbarIconVM = taskbarIconVM;
        }

        #endregion
    }
}
