// Stand-in for Hardcodet.Wpf.TaskbarNotification (the real library is not served here): a small
// working replacement with only the members the client calls. The notification-area icon is a
// WinForms NotifyIcon; the tray popup, the context menu and custom balloons are WPF popups.
// Windows only: under Mono, WPF does not run.
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Forms = System.Windows.Forms;

namespace Hardcodet.Wpf.TaskbarNotification
{
    /// <summary>Icon of a standard balloon tip.</summary>
    public enum BalloonIcon
    {
        None,
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// An icon in the notification area. A left click opens <see cref="TrayPopup"/>, a right click
    /// the <see cref="FrameworkElement.ContextMenu"/>.
    /// </summary>
    public class TaskbarIcon : FrameworkElement, IDisposable
    {
        private readonly Forms.NotifyIcon _notifyIcon = new Forms.NotifyIcon();
        private Popup _trayPopupHost;
        private Popup _balloonPopup;
        private DispatcherTimer _balloonTimer;
        private bool _disposed;

        public TaskbarIcon()
        {
            _notifyIcon.MouseUp += NotifyIcon_MouseUp;
        }

        #region Icon, ToolTipText, TrayPopup

        private System.Drawing.Icon _icon;

        /// <summary>The icon shown in the notification area; the icon shows once one is set.</summary>
        public System.Drawing.Icon Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                Dispatch(() =>
                {
                    _notifyIcon.Icon = value;
                    UpdateVisible();
                });
            }
        }

        /// <summary>The icon shows while it has an image and Visibility is Visible.</summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == VisibilityProperty)
                UpdateVisible();
        }

        private void UpdateVisible()
        {
            _notifyIcon.Visible = !_disposed && _icon != null && Visibility == Visibility.Visible;
        }

        public static readonly DependencyProperty ToolTipTextProperty =
            DependencyProperty.Register("ToolTipText", typeof(string), typeof(TaskbarIcon),
                new FrameworkPropertyMetadata(string.Empty, (d, e) => ((TaskbarIcon)d).SetNotifyText((string)e.NewValue)));

        /// <summary>Tooltip of the icon (the notification area keeps at most 63 characters).</summary>
        public string ToolTipText
        {
            get { return (string)GetValue(ToolTipTextProperty); }
            set { SetValue(ToolTipTextProperty, value); }
        }

        private void SetNotifyText(string text)
        {
            text = text ?? string.Empty;
            _notifyIcon.Text = text.Length > 63 ? text.Substring(0, 63) : text;
        }

        public static readonly DependencyProperty TrayPopupProperty =
            DependencyProperty.Register("TrayPopup", typeof(UIElement), typeof(TaskbarIcon),
                new FrameworkPropertyMetadata(null, (d, e) => ((TaskbarIcon)d).OnTrayPopupChanged((UIElement)e.NewValue)));

        /// <summary>
        /// Content shown on a left click. A <see cref="Popup"/> is opened itself; any other
        /// element is put into a popup. Null shows nothing.
        /// </summary>
        public UIElement TrayPopup
        {
            get { return (UIElement)GetValue(TrayPopupProperty); }
            set { SetValue(TrayPopupProperty, value); }
        }

        private void OnTrayPopupChanged(UIElement newValue)
        {
            if (_trayPopupHost != null && !(newValue is Popup) && _trayPopupHost.Child != null && _trayPopupHost.Child != newValue)
                _trayPopupHost.Child = null;
            if (newValue == null || newValue is Popup)
            {
                _trayPopupHost = (Popup)newValue;
                return;
            }
            _trayPopupHost = new Popup
            {
                Child = newValue,
                AllowsTransparency = true,
                Placement = PlacementMode.AbsolutePoint,
                StaysOpen = false
            };
        }

        #endregion

        #region Tray popup events

        public static readonly RoutedEvent PreviewTrayPopupOpenEvent = EventManager.RegisterRoutedEvent(
            "PreviewTrayPopupOpen", RoutingStrategy.Tunnel, typeof(RoutedEventHandler), typeof(TaskbarIcon));

        /// <summary>Raised before the tray popup opens; handling it keeps the popup closed.</summary>
        public event RoutedEventHandler PreviewTrayPopupOpen
        {
            add { AddHandler(PreviewTrayPopupOpenEvent, value); }
            remove { RemoveHandler(PreviewTrayPopupOpenEvent, value); }
        }

        public static readonly RoutedEvent TrayPopupOpenEvent = EventManager.RegisterRoutedEvent(
            "TrayPopupOpen", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TaskbarIcon));

        /// <summary>Raised when the tray popup opens.</summary>
        public event RoutedEventHandler TrayPopupOpen
        {
            add { AddHandler(TrayPopupOpenEvent, value); }
            remove { RemoveHandler(TrayPopupOpenEvent, value); }
        }

        private void NotifyIcon_MouseUp(object sender, Forms.MouseEventArgs e)
        {
            if (e.Button == Forms.MouseButtons.Left)
                ShowTrayPopup();
            else if (e.Button == Forms.MouseButtons.Right && ContextMenu != null)
            {
                ContextMenu.Placement = PlacementMode.MousePoint;
                ContextMenu.IsOpen = true;
            }
        }

        private void ShowTrayPopup()
        {
            if (_trayPopupHost == null) return;
            var preview = new RoutedEventArgs(PreviewTrayPopupOpenEvent, this);
            RaiseEvent(preview);
            if (preview.Handled) return;

            var cursor = Forms.Cursor.Position;
            _trayPopupHost.Placement = PlacementMode.AbsolutePoint;
            _trayPopupHost.HorizontalOffset = cursor.X;
            _trayPopupHost.VerticalOffset = cursor.Y;
            _trayPopupHost.IsOpen = true;
            RaiseEvent(new RoutedEventArgs(TrayPopupOpenEvent, this));
        }

        #endregion

        #region Balloons

        /// <summary>Shows a standard balloon tip of the notification area.</summary>
        public void ShowBalloonTip(string title, string message, BalloonIcon symbol)
        {
            Forms.ToolTipIcon icon;
            switch (symbol)
            {
                case BalloonIcon.Info: icon = Forms.ToolTipIcon.Info; break;
                case BalloonIcon.Warning: icon = Forms.ToolTipIcon.Warning; break;
                case BalloonIcon.Error: icon = Forms.ToolTipIcon.Error; break;
                default: icon = Forms.ToolTipIcon.None; break;
            }
            Dispatch(() => _notifyIcon.ShowBalloonTip(10000, title, message, icon));
        }

        /// <summary>
        /// Shows the element as a balloon beside the notification area. It closes after
        /// <paramref name="timeout"/> milliseconds (never if null) or on <see cref="CloseBalloon"/>.
        /// </summary>
        public void ShowCustomBalloon(UIElement balloon, PopupAnimation animation, int? timeout)
        {
            CloseBalloon();
            SetParentTaskbarIcon(balloon, this);
            var area = SystemParameters.WorkArea;
            _balloonPopup = new Popup
            {
                AllowsTransparency = true,
                PopupAnimation = animation,
                Placement = PlacementMode.AbsolutePoint,
                StaysOpen = true,
                Child = balloon
            };
            balloon.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            _balloonPopup.HorizontalOffset = area.Right - balloon.DesiredSize.Width;
            _balloonPopup.VerticalOffset = area.Bottom - balloon.DesiredSize.Height;
            _balloonPopup.IsOpen = true;

            if (timeout.HasValue)
            {
                _balloonTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(timeout.Value) };
                _balloonTimer.Tick += (s, e) => CloseBalloon();
                _balloonTimer.Start();
            }
        }

        /// <summary>
        /// Closes the custom balloon. <see cref="BalloonClosingEvent"/> is raised on it first; a
        /// handler that marks it handled keeps the popup open and closes it itself.
        /// </summary>
        public void CloseBalloon()
        {
            StopBalloonTimer();
            Popup popup = _balloonPopup;
            if (popup == null) return;
            _balloonPopup = null;

            var balloon = popup.Child;
            if (balloon != null)
            {
                var args = new RoutedEventArgs(BalloonClosingEvent, this);
                balloon.RaiseEvent(args);
                if (args.Handled) return;
            }
            popup.IsOpen = false;
            popup.Child = null;
            if (balloon != null) SetParentTaskbarIcon(balloon, null);
        }

        /// <summary>Starts the close timer of the current balloon again.</summary>
        public void ResetBalloonCloseTimer()
        {
            if (_balloonTimer == null) return;
            _balloonTimer.Stop();
            _balloonTimer.Start();
        }

        private void StopBalloonTimer()
        {
            if (_balloonTimer == null) return;
            _balloonTimer.Stop();
            _balloonTimer = null;
        }

        public static readonly RoutedEvent BalloonClosingEvent = EventManager.RegisterRoutedEvent(
            "BalloonClosing", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TaskbarIcon));

        public static void AddBalloonClosingHandler(DependencyObject element, RoutedEventHandler handler)
        {
            ((UIElement)element).AddHandler(BalloonClosingEvent, handler);
        }

        public static readonly DependencyProperty ParentTaskbarIconProperty =
            DependencyProperty.RegisterAttached("ParentTaskbarIcon", typeof(TaskbarIcon), typeof(TaskbarIcon),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>The icon that shows the given balloon (inherited by its content).</summary>
        public static TaskbarIcon GetParentTaskbarIcon(DependencyObject d)
        {
            return (TaskbarIcon)d.GetValue(ParentTaskbarIconProperty);
        }

        public static void SetParentTaskbarIcon(DependencyObject d, TaskbarIcon value)
        {
            d.SetValue(ParentTaskbarIconProperty, value);
        }

        #endregion

        private void Dispatch(Action action)
        {
            if (Dispatcher.CheckAccess()) action();
            else Dispatcher.Invoke(action);
        }

        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            CloseBalloon();
            _notifyIcon.Visible = false;
            _notifyIcon.Dispose();
        }
    }
}
