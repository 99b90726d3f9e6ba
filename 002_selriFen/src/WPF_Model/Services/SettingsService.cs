/*
 * Exposes the logged-in user's settings to the WPF layer as properties, most of which pass
 * straight through to the profile configuration of the injected service facade, while others go to
 * the service administrator, the registry settings proxy or the remote user settings. Inject must
 * run before any member is used, since every member reaches its backing objects through the fields
 * it fills. SMB credentials are held in memory until SaveSmbCredentials writes them to the
 * credentials store and records the returned index in the profile configuration, and
 * LoadSmbCredentials reads them back by that index. Saving, loading or forgetting a crypto key
 * raises SettingsChanged once the facade call returns.
 */
using System;
using System.Linq;
using IBardClient.WPF_Model;
using IBardCore;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using IBardHighLevel.UserActionsFacadeHelpers;
using selriFen.Infrastructure;
using Language;
using Unity;
using ServiceClientCommon;
using Utils;
using Utils.Helpers;

namespace selriFen.WPF_Model.Services
{
    /// <summary>
    /// Class which representing user's settings service.
    /// </summary>
    public class SettingsService : ServiceBase
    {
        private IServiceAdministrator _serviceAdministrator;

        private IServiceFacade _serviceFacade;

        private JalraNia.HighLevelLogic.IUserActionsFacade _userActionsFacade;

        private JalraNia.RemoteCommunication.IRemoteUserSettings _userSettings;

        /// <summary>
        /// Held only in memory; a value assigned through SmbCredentials reaches the credentials
        /// store only when SaveSmbCredentials is called.
        /// </summary>
        private OrdinaryCredentials _smbCredentials;
        /// <summary>
        /// Method which injects dependencies.
        /// </summary>
        /// <param name="serviceAdministrator">Service administrator.</param>
        /// <param name="serviceFacade">Service facade which handles IBardClient.</param>
        [InjectionMethod]
        public void Inject(IServiceAdministrator serviceAdministrator,IServiceFacade serviceFacade)
        {
            _serviceAdministrator = serviceAdministrator;
            _serviceFacade = serviceFacade;
            // Taken from the facade once at injection, so UserSettings, AllowRemoteLogout and the
            // lazy settings fetch all use this instance.
            _userActionsFacade = _serviceFacade.UserActionsFacade;
        }

        private JalraNia.RemoteCommunication.IRemoteUserSettings UserSettings
        {
            get
            {
                // Fetched on first access and cached for the life of the service, so later reads
                // and writes use the same object and do not fetch again.
                if(_userSettings==null)
                    _userSettings=_userActionsFacade.GetRemoteUserSettings();
                return _userSettings;
            }
        }
        /// <summary>
        /// Describing whether AutoRestartBackup is seth.
        /// </summary>
        public bool AutoStartBackups
        {
            get
            {
                return _serviceFacade.ProfileConfiguration.AutoRestartBackups;
            }
            set
            {
                _serviceFacade.ProfileConfiguration.AutoRestartBackups = value;
            }
        }

    
        /// <summary>
        /// Describes whether welcome window should be shown at startup.
        /// </summary>
        public bool ShowWelcomeWindow
        {
            get
            {
                return _serviceFacade.ProfileConfiguration.ShowWelcomeWindow;
            }
            set
            {
                _serviceFacade.ProfileConfiguration.ShowWelcomeWindow = value;
            }
        }

        /// <summary>
        /// Describing whether current user is default service profile user.
        /// </summary>
        public bool IsDefaultGuiProfile
        {
            set
            {
                // The facade's credentials are cast to IB24Credentials because the administrator's
                // auto-login methods take that type.
                _serviceAdministrator.SetAutoLoginGUI((IB24Credentials)_serviceFacade.Credentials, value);
            }
            get
            {
                // Looked up by the current Windows user's SID; a missing default profile yields
                // false, and a match needs the same login as the logged-in credentials.
                IB24Credentials defaultProfile = _serviceAdministrator.GetDefaultProfile(WindowsPrincipalHelper.UserSid);
                if (defaultProfile == null)
                    return false;
                if (defaultProfile.Login == _serviceFacade.Credentials.Login)
                    return true;
                else
                    return false;
            }
        }

        public bool IsDefaultProfile
        {
            set
            {
                _serviceAdministrator.SetAutoLoginService((IB24Credentials)_serviceFacade.Credentials, value);
            }
            get
            {
                // Takes the first stored profile of the current Windows user whose login matches
                // the logged-in one; if none is found the result is false, otherwise the profile's
                // AutoLoginByService flag.
                IB24Credentials profile =
                _serviceAdministrator.GetProfiles(WindowsPrincipalHelper.UserSid).
                   FirstOrDefault(a => a.Login == _serviceFacade.Credentials.Login);
                if (profile  == null)
                    return false;
                return profile.AutoLoginByService;
            }
        }

        public bool IsAutostartEnabled
        {
            // Read and written through the registry settings proxy rather than the profile
            // configuration.
            set { RegistryIBardSettingsProxy.IsRunningAtStartup = value; }
            get { return RegistryIBardSettingsProxy.IsRunningAtStartup; }
        }

        public int UploadLimit
        {
            set { _serviceFacade.ProfileConfiguration.UploadLimit = value; }
            get { return _serviceFacade.ProfileConfiguration.UploadLimit; }

        }

        public int DownloadLimit
        {
            set { _serviceFacade.ProfileConfiguration.DownloadLimit = value; }
            get { return _serviceFacade.ProfileConfiguration.DownloadLimit; }

        }
        /// <summary>
        /// Returns logged credentials.
        /// </summary>
        public IB24Credentials LoggedCredentials
        {
            get { return (IB24Credentials)_serviceFacade.Credentials; }
        }

        public bool IsCryptoKeySet
        {
            get
            {
                return _serviceFacade.CryptingProperties.IsKeySet;
            }
        }

        public bool IsCryptoKeyRemembered
        {
            get
            {
                return _serviceFacade.CryptingProperties.IsPathRemembered;
            }
        }

        /// <summary>
        /// Gets user's computer name or send request to server to change it.
        /// </summary>
        public string ComputerName
        {
            // Setting sends the new name to the server through ChangeComputerName, which also
            // updates the cached remote settings that the getter reads.
            set { ChangeComputerName(value); }
            get { return UserSettings.ComputerName; }
        }

        public string DefaultBackupFolder
        {
            set { _serviceFacade.ProfileConfiguration.DefaultBackupFolder = value; }
            get { return _serviceFacade.ProfileConfiguration.DefaultBackupFolder; }
        }

        public string TempPath
        {
            set{_serviceFacade.ProfileConfiguration.TemporaryPath = value;}
            get { return _serviceFacade.ProfileConfiguration.TemporaryPath; }
        }

        /// <summary>
        /// Gets whether VSS is enabled.
        /// </summary>
        public bool IsVSSEnabled
        {
            set
            {
                // True stores VSS and false stores Ignore; the getter reports true only for VSS,
                // so any other LockedFilesAction value reads back as false.
                _serviceFacade.ProfileConfiguration.ActionWhenFileLocked = value
                                                                        ? LockedFilesAction.VSS
                                                                        : LockedFilesAction.Ignore;
            }
            get { return _serviceFacade.ProfileConfiguration.ActionWhenFileLocked == LockedFilesAction.VSS; }
        }

        public bool ForceVSSDefault
        {
            set {_serviceFacade.ProfileConfiguration.ForceVSSByDefault = value;}
            get { return _serviceFacade.ProfileConfiguration.ForceVSSByDefault; }
        }


        /// <summary>
        /// Gets whether enable explorer overlays.
        /// </summary>
        public bool EnableExplorerOverlays
        {
            get { return _serviceFacade.ProfileConfiguration.UseRichVisualStyles; }
            set
            {
            }
        }

        /// <summary>
        /// Gets/Sets whether logout is allowed.
        /// </summary>
        public bool AllowRemoteLogout
        {
            get { return UserSettings.AllowRemoteLogout; }
            set
            {
                // The cached settings object is updated and the same value is sent through the
                // user actions facade, so later reads of the cache match what was sent.
                UserSettings.AllowRemoteLogout = value;
                _userActionsFacade.SetAllowRemoteLogout(value);
            }
        }

        public OrdinaryCredentials SmbCredentials
        {
            get
            {
                return _smbCredentials;
            }
            set
            {
                _smbCredentials = value;
            }
        }

        public void SaveSmbCredentials()
        {
            // Nothing to save when no credentials were assigned or loaded.
            if (_smbCredentials == null)
                return;

            // The existing entry is overwritten only when an index is recorded (-1 means none) and
            // the store still finds credentials at it; otherwise a new entry is created. Example:
            // an index of 5 whose entry the store no longer finds falls through, and the new
            // entry's id replaces 5.
            if (_serviceFacade.ProfileConfiguration.SmbCredentialsIdx != -1 &&
                _serviceFacade.CredentialsStore.TryFindCredentials(_serviceFacade.ProfileConfiguration.SmbCredentialsIdx)!=null)
            {
                _serviceFacade.CredentialsStore.SaveCredential(_smbCredentials,
                                                               _serviceFacade.ProfileConfiguration.SmbCredentialsIdx);
                return;
            }

            long newId = _serviceFacade.CredentialsStore.SaveCredential(_smbCredentials);
            // The store returns a long id, which is narrowed to int to fit SmbCredentialsIdx.
            _serviceFacade.ProfileConfiguration.SmbCredentialsIdx = (int) newId;
        }

        public void LoadSmbCredentials()
        {
            // With an index of -1 nothing is loaded and _smbCredentials keeps its previous value;
            // otherwise the store's result is cast to OrdinaryCredentials, giving null when the
            // store finds nothing.
            if (_serviceFacade.ProfileConfiguration.SmbCredentialsIdx != -1) 
                _smbCredentials =
                    (OrdinaryCredentials)
                    (_serviceFacade.CredentialsStore.TryFindCredentials(
                        _serviceFacade.ProfileConfiguration.SmbCredentialsIdx));
        }
        /// <summary>
        /// Method which changes computer name.
        /// </summary>
        /// <param name="computerName">New name of computer.</param>
        private void ChangeComputerName(string computerName)
        {
            // Resolves the facade from the model container instead of using the injected field.
            IServiceFacade release = ModelContainer.Resolve<IServiceFacade>();
            LoginService loginService = ModelContainer.Resolve<LoginService>();
            // The name is sent keyed by the machine SID, and only then is the cached settings
            // object updated so ComputerName returns the new name without fetching again.
            release.UserActionsFacade.SetComputerName(WindowsPrincipalHelper.MachineSid, computerName); 
            UserSettings.ComputerName = computerName;
        }

        /// <summary>
        /// Method which changes user's acount password.
        /// </summary>
        /// <param name="oldPassword">Old account password.</param>
        /// <param name="newPassword">New account password.</param>
       public void ChangePassword(String oldPassword, String newPassword)
       {
           _serviceFacade.ChangePassword(oldPassword, newPassword);
       }

        /// <summary>
        /// Method which saves new crypto key.
        /// </summary>
        /// <param name="keyPath">Path where key should be saved.</param>
        /// <param name="keyBytes">Array of key bytes.</param>
        /// <param name="remember">Whether informations about path i.d. should be saved.</param>
       public void SaveCryptoKey(string keyPath, byte[] keyBytes, bool remember)
       {
           // Listeners are notified only after the key has been created.
           _serviceFacade.CryptingProperties.CreateNewKey(keyPath, keyBytes, remember);
           OnSettingsChanged();
       }

        /// <summary>
        /// Method which loads crypto key from path.
        /// </summary>
        /// <param name="keyPath">Key path.</param>
        /// <param name="remember">Whether k aeys informations should be saved.</param>
       public void LoadCryptoKey(string keyPath, bool remember)
       {
           _serviceFacade.CryptingProperties.ImportPublicKey(keyPath, remember);
           OnSettingsChanged();
       }

        /// <summary>
        /// Method which deletes informations about crypto key.
        /// </summary>
       public void ForgetCryptoKey()
       {
           // The stored path to the key file is deleted before the crypting properties are reset,
           // and listeners are notified once both steps are done.
           _serviceFacade.CryptingProperties.DeletePathToAESKeyFile();
           _serviceFacade.CryptingProperties.Reset();
           OnSettingsChanged();
       }

        /// <summary>
        /// Event which informs whether settings have been changed.
        /// </summary>
       public event EventHandler SettingsChanged;


        /// <summary>
        /// Method which executes event SettingsChanged.
        /// </summary>
       private void OnSettingsChanged()
       {
           EventHandler handler = SettingsChanged;
           // Copying the delegate to a local first means a handler removed between the check and
           // the call cannot cause a null invocation; the event args are passed as null, so
           // handlers must not rely on them.
           if (handler != null) handler(this, null);
       }

       public bool IsPasswordCorrect(string password)
       {
           // Validation is delegated to the shared regular-expression helper.
           return Utils.Text.RegularExpressions.IsPasswordCorrect(password);
       }

    }
}
