using System;
using System.Windows;
using System.Windows.Interop;
using selriFen.WPF_Model.Services;

namespace selriFen.WPF_View.Views
{
    /// <summary>
    /// The main window (DataContext: MainWindowVM). It passes the system's device-change
    /// messages (a drive came or went) to its view model.
    /// </summary>
    public partial class MainWindow : Window
    {
        private const int WM_DEVICECHANGE = 0x0219;

        public MainWindow()
        {
            InitializeComponent();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            var source = (HwndSource)PresentationSource.FromVisual(this);
            if (source != null)
            {
                source.AddHook(WndProc);
            }
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_DEVICECHANGE)
            {
                var receiver = DataContext as IDeviceChangeReciver;
                if (receiver != null)
                {
                    receiver.DeviceChanged();
                }
            }
            return IntPtr.Zero;
        }
    }
}
