/*
 * Backs a security page that changes the account password and reports the crypto key state held by
 * SettingsService. Inject stores the service, builds the key status text at once and rebuilds it
 * on each SettingsChanged event; ForgetKey rebuilds it directly after clearing the key. The string
 * indexer checks the password fields one by one and records failures in ErrorCollection. The
 * change command calls the service only when that collection is empty. Generating and loading a
 * key are handed to modal view models resolved from VMContainer.
 */
using System;
using System.Windows.Input;

using selriFen.WPF_Model.Services;
using RalvoRix;
using JalraNia.HighLevelLogic.Exceptions;
using selriFen.Infrastructure;
using selriFen.Properties;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels.Workspace.ModalWindows;

using Language;
using selriFen.VIEW_MODEL;
using Unity;

using Utils;
using Ookii.Dialogs.Wpf;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace
{
    class SecurityVM : BaseViewModel
    {
        #region Fields

        string _keyStatus = String.Empty;

        bool _keyPathRemembered;

        ICommand _changePassword;

        ICommand _generateKey;

        ICommand _loadKey;

        ICommand _forgetKey;

        SettingsService _settingsService;

        #endregion

        #region Properties

        public string OldPassword { get; set; }

        public string NewPassword1 { get; set; }

        public string NewPassword2 { get; set; }

        public string KeyStatus
        {
            get { return _keyStatus; }
            set
            {
                _keyStatus = value;
                OnPropertyChanged("KeyStatus");
            }
        }

        public bool IsKeyPathRemembered
        {
            get { return _keyPathRemembered; }
            set
            {
                _keyPathRemembered = value;
                OnPropertyChanged("IsKeyPathRemembered");
            }
        }

        #endregion

        #region Commands

        public ICommand ChangePasswordCommand
        {
            get
            {
                // Built once and cached in the field. ErrorVisibility is turned on before the
                // check, so errors already recorded become visible. The change is tried only when
                // no errors are recorded, and the three notifications afterwards make bound views
                // re-read the fields, which are emptied on success.
                return _changePassword ?? (_changePassword = new RelayCommand(param =>
                {
                    ErrorVisibility = true;
                    if (!ErrorCollection.HasError)
                        ChangePassword();
                    OnPropertyChanged("OldPassword");
                    OnPropertyChanged("NewPassword1");
                    OnPropertyChanged("NewPassword2");
                }));
            }
        }

        public ICommand GenerateKeyCommand
        {
            get
            {
                return _generateKey ?? (_generateKey = new RelayCommand(param =>
                {
                    VMContainer.Resolve<GenerateCypherKeyVM>().Open();
                }));
            }
        }

        public ICommand LoadKeyCommand
        {
            get
            {
                return _loadKey ?? (_loadKey = new RelayCommand(param =>
                {
                    VMContainer.Resolve<LoadCypherKeyVM>().Open();
                }));
            }
        }

        public ICommand ForgetKeyCommand
        {
            get
            {
                return _forgetKey ?? (_forgetKey = new RelayCommand(param => ForgetKey()));
            }
        }

        #endregion

        #region Methods
        private void ChangePassword()
        {
            // Two checks are repeated here: the new passwords must match exactly, and two nulls
            // also match. The old password must also be non-empty. If either check fails, nothing
            // happens and no message is shown.
            if (NewPassword1 == NewPassword2 && !String.IsNullOrEmpty(OldPassword))
            {
                try
                {
                    // Only ChangePasswordException is caught and shown. The fields are cleared and
                    // errors hidden only when the service call returns without throwing, so a
                    // failed attempt keeps the typed values.
                    _settingsService.ChangePassword(OldPassword, NewPassword1);
                    OldPassword = "";
                    NewPassword1 = "";
                    NewPassword2 = "";
                    ErrorVisibility = false;
                    MessageBoxHelper.ShowInfo(Resources.PSF_PasswordChangedSuccessufully);
                }
                catch (ChangePasswordException exc)
                {
                    MessageBoxHelper.ShowError(exc);
                }
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            //Reset password validation
            ErrorVisibility = false;;
        }

        public void UpdateKeyStatus()
        {
            // Joins two texts with a comma. For example, with a key set but its path not
            // remembered, the result is the set-true text, then ", ", then the remembered-false
            // text.
            string status = "";
            if (_settingsService.IsCryptoKeySet)
                status += Resources.AOF_IsKeySetTrue + ", ";
            else
                status += Resources.AOF_IsKeySetFalse + ", ";

            if (_settingsService.IsCryptoKeyRemembered)
                status += Resources.AOF_IsPathToKeyRememberedTrue;
            else
                status += Resources.AOF_IsPathToKeyRememberedFalse;

            KeyStatus = status;
            IsKeyPathRemembered = _settingsService.IsCryptoKeyRemembered;
        }

        private void ForgetKey()
        {
            // The status is refreshed right after clearing, so the text and the checkbox show the
            // forgotten key.
            _settingsService.ForgetCryptoKey();
            UpdateKeyStatus();
        }

        bool ValidatePassword(string password)
        {
            return _settingsService.IsPasswordCorrect(password);
        } 
        #endregion

        #region Validation

        /// <summary>
        /// Validates one bound field per call and keeps ErrorCollection in step: a failing check
        /// adds an error under the field name, and a passing one removes it. Other column names
        /// leave the collection untouched. The returned message is empty when the field passes.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                string msg = "";

                // The current password is only checked for being non-empty here; whether it is
                // right is decided by the service during the change.
                if (columnName == "OldPassword")
                {
                    if (String.IsNullOrEmpty(OldPassword))
                    {
                        msg = Resource.PSF_CurrentPasswordIncorrect;
                        ErrorCollection.AddError(columnName, msg);
                    }
                    else
                        ErrorCollection.RemoveError(columnName);
                }

                if (columnName == "NewPassword1")
                {
                    if (!ValidatePassword(NewPassword1))
                    {
                        msg = Resource.PSF_IncorrectPasswordFormat;
                        ErrorCollection.AddError(columnName, msg);
                    }
                    else
                        ErrorCollection.RemoveError(columnName);
                }

                if (columnName == "NewPassword2")
                {
                    // Format is checked before the match, so a badly formed second password
                    // reports the format message even if it also differs from the first.
                    if (!ValidatePassword(NewPassword2))
                    {
                        msg = Resource.PSF_IncorrectPasswordFormat;
                        ErrorCollection.AddError(columnName, msg);
                    }
                    else if (NewPassword1 != NewPassword2)
                    {
                        msg = Resources.PSF_PasswordsDoNotMatch;
                        ErrorCollection.AddError(columnName, msg);
                    }
                    else
                        ErrorCollection.RemoveError(columnName);
                }
                OnValidated(null);

                return msg;
            }
        }
        #endregion

        #region Injected dependencies

        [InjectionMethod]
        public void Inject(SettingsService settingsService)
        {
            // The status is computed as soon as the service arrives and recomputed on each later
            // SettingsChanged event.
            _settingsService = settingsService;
            UpdateKeyStatus();
            _settingsService.SettingsChanged += (_,__) => UpdateKeyStatus();
        }

        #endregion
    }
}
