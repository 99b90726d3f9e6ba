/*
 * One user row in a file sharing dialog, built either from a user found for sharing or from
 * existing sharing privileges. The read and write flags are editable, and each change raises
 * PrivilagesChange before the usual property notification.
 */
using System;
using JalraNia.RemoteCommunication;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace.Items
{
    /// <summary>
    /// Элемент списка пользователей, которым предоставлен доступ к
    /// конкретному удаленному файлу.
    /// </summary>
    internal class ShareUserEntryVM : BaseViewModel
    {
        private readonly string _login;
        private readonly string _city;
        /// <summary>
        /// A row built from IUser starts with read allowed and write denied; the privileges
        /// constructor overrides both.
        /// </summary>
        private bool _allowRead = true;
        private bool _allowWrite;

        public ShareUserEntryVM(IUser user)
        {
            _login = user.Login;
            _city = user.City;
        }

        /// <summary>
        /// Privileges carry no city, so City stays null for rows built this way.
        /// </summary>
        public ShareUserEntryVM(ISharingPrivileges user)
        {
            _login = user.UserLogin;
            _allowRead = user.ReadPrivilege;
            _allowWrite = user.WritePrivilege;
        }

        public event EventHandler PrivilagesChange;

        private void OnPrivilagesChanged()
        {
            if (PrivilagesChange != null)
            {
                // Raised with null event arguments, and on every set even when the value is
                // unchanged.
                PrivilagesChange(this, null);
            }
        }

        /// <summary>
        /// Город пользователя.
        /// </summary>
        public string City
        {
            get { return _city; }
        }

        /// <summary>
        /// Логин пользователя.
        /// </summary>
        public string Login
        {
            get { return _login; }
        }

        /// <summary>
        /// Есть ли право на чтение.
        /// </summary>
        public bool AllowRead
        {
            get{return _allowRead;}
            set
            {
                _allowRead = value;
                OnPrivilagesChanged();
                OnPropertyChanged("AllowRead");
            }
        }

        /// <summary>
        /// Разрешена ли запись.
        /// </summary>
        public bool AllowWrite
        {
            get { return _allowWrite; }
            set
            {
                _allowWrite = value;
                // Granting write also grants read; revoking write leaves read as it was.
                if(value)
                {
                    _allowRead = value;                    
                    OnPropertyChanged("AllowRead");
                }
                OnPrivilagesChanged();
                OnPropertyChanged("AllowWrite");
            }
        }
    }
}
