using System.ComponentModel;
using System.Windows;

namespace selriFen.WPF_ViewModels.ViewModels
{
    /// <summary>
    /// An entry of the main window's menu (a category or one of its entries), declared in
    /// MainWindowMenuItems.xaml: its name, whether it is enabled, and whether it stays usable
    /// while nobody is logged on.
    /// </summary>
    public class MenuItemBase : DependencyObject, INotifyPropertyChanged
    {
        private string _displayName;
        private bool _isEnabled = true;
        private bool _isAvailableInUnloggedState;

        public event PropertyChangedEventHandler PropertyChanged;

        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                _displayName = value;
                OnPropertyChanged("DisplayName");
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        public bool IsAvailableInUnloggedState
        {
            get { return _isAvailableInUnloggedState; }
            set
            {
                _isAvailableInUnloggedState = value;
                OnPropertyChanged("IsAvailableInUnloggedState");
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
