using System;
using System.ComponentModel;
using System.Windows.Input;
using IBardCore;
using selriFen.WPF_ViewModels.Utils;

namespace selriFen.WPF_Model.Objects
{
    /// <summary>
    /// A saved profile as the login window lists it: its credentials, whether it is the default
    /// one, whether the mouse is over it, and the command that removes it (RemoveAction).
    /// </summary>
    public class IB24CredentialsVM : INotifyPropertyChanged
    {
        private readonly IB24Credentials _credentials;
        private readonly bool _isDefault;
        private bool _hasFocus;
        private ICommand _removeCommand;

        public IB24CredentialsVM(IB24Credentials credentials, bool isDefault)
        {
            _credentials = credentials;
            _isDefault = isDefault;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IB24Credentials Credentials
        {
            get { return _credentials; }
        }

        public string Login
        {
            get { return _credentials.Login; }
        }

        public string Sid
        {
            get { return _credentials.Sid; }
        }

        public bool IsDefault
        {
            get { return _isDefault; }
        }

        public bool HasFocus
        {
            get { return _hasFocus; }
            set
            {
                _hasFocus = value;
                OnPropertyChanged("HasFocus");
            }
        }

        public Action<IB24CredentialsVM> RemoveAction { get; set; }

        public ICommand RemoveCommand
        {
            get
            {
                return _removeCommand ?? (_removeCommand = new RelayCommand(param =>
                {
                    if (RemoveAction != null)
                    {
                        RemoveAction(this);
                    }
                }));
            }
        }

        public override string ToString()
        {
            return Login;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
