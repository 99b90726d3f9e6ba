using System;
using System.Windows;
using ThemesCommon.ViewModels;

namespace selriFen.WPF_ViewModels.ViewModels
{
    /// <summary>
    /// View model of a window. Opening raises Opened, on which WindowVMConnector shows the window
    /// (modally when ShowAsDialog), unless the open was cancelled (CancelOpen, set by OnOpen);
    /// closing raises Closed, on which the window is hidden or closed.
    /// </summary>
    public class WindowViewModel : BaseViewModel, IWindow
    {
        private WindowState _windowState = WindowState.Normal;
        private bool _showActivated = true;
        private bool? _dialogResult;
        private string _title;

        public WindowViewModel()
        {
            RebindOnOpen = true;
        }

        public event EventHandler<EventArgs> Opened;

        public event EventHandler<EventArgs> Closed;

        public WindowState WindowState
        {
            get { return _windowState; }
            set
            {
                _windowState = value;
                OnPropertyChanged("WindowState");
            }
        }

        public bool ShowActivated
        {
            get { return _showActivated; }
            set
            {
                _showActivated = value;
                OnPropertyChanged("ShowActivated");
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        public bool? DialogResult
        {
            get { return _dialogResult; }
            set
            {
                _dialogResult = value;
                OnPropertyChanged("DialogResult");
            }
        }

        /// <summary>
        /// True while the window is shown modally (OpenDialog).
        /// </summary>
        public bool ShowAsDialog { get; private set; }

        /// <summary>
        /// When a window that already exists is shown again, its bindings are refreshed.
        /// </summary>
        public bool RebindOnOpen { get; protected set; }

        /// <summary>
        /// Set by OnOpen to keep the window from being shown.
        /// </summary>
        protected bool CancelOpen { get; set; }

        public override void Open()
        {
            CancelOpen = false;
            base.Open();
            if (!CancelOpen)
            {
                EventHandler<EventArgs> handler = Opened;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Opens the window modally: returns when it is closed.
        /// </summary>
        public void OpenDialog()
        {
            DialogResult = null;
            ShowAsDialog = true;
            try
            {
                Open();
            }
            finally
            {
                ShowAsDialog = false;
            }
        }

        public override void Close()
        {
            base.Close();
            EventHandler<EventArgs> handler = Closed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public virtual void PerformBeforeCloseViewActions()
        {
        }
    }
}
