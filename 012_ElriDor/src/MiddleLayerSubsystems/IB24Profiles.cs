using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using IBardCore;
using JalraNia.RemoteCommunication;
using Utils;

namespace MiddleLayerSubsystems
{
    /// <summary>
    /// The saved log-on profiles of every Windows user of this machine, kept by the service in one
    /// file (CoreSettings.ProfilesFilePath, encrypted for this machine). A profile is one account
    /// (login, lower case) for one Windows user (sid). Its AutoLoginGui flag marks the profile the
    /// client of that Windows user logs on with by itself (at most one per sid: the "default
    /// user" of the sid); its AutoLoginByService flag makes the service log it on by itself (the
    /// "default users" of the auto-logon timer). Through IIB24Profiles the web service (019's
    /// Consumer) reads them as log-on credentials and keeps the single sign-on tokens (Alt) of an
    /// account here.
    /// </summary>
    public class IB24Profiles : IIB24Profiles
    {
        private readonly object _lock = new object();
        private readonly string _filePath;
        private List<IB24Credentials> _profiles;
        private Dictionary<string, string[]> _alts;

        /// <summary>
        /// Raised after a profile was removed; the argument says whether its folder goes too.
        /// </summary>
        public event EventHandler<ProfileRemovedEventArgs> ProfileRemoved;

        public IB24Profiles()
            : this(CoreSettings.ProfilesFilePath)
        {
        }

        public IB24Profiles(string filePath)
        {
            _filePath = filePath;
            ProfilesData data = Load(filePath);
            _profiles = data.Profiles;
            _alts = data.Alts;
        }

        public IList<IB24Credentials> GetProfiles(string sid)
        {
            lock (_lock)
            {
                return _profiles.Where(p => p.Sid == sid).ToList();
            }
        }

        public IB24Credentials GetProfile(string login, string sid)
        {
            lock (_lock)
            {
                return Find(login, sid);
            }
        }

        /// <summary>
        /// The profile the client of this Windows user logs on with by itself; an empty sid takes
        /// such a profile of any user.
        /// </summary>
        public IB24Credentials GetDefaultUser(string userSid)
        {
            lock (_lock)
            {
                return _profiles.FirstOrDefault(p => p.AutoLoginGui && (String.IsNullOrEmpty(userSid) || p.Sid == userSid));
            }
        }

        /// <summary>
        /// The profiles the service logs on by itself.
        /// </summary>
        public IB24Credentials[] GetDefaultUsers()
        {
            lock (_lock)
            {
                return _profiles.Where(p => p.AutoLoginByService).ToArray();
            }
        }

        public void AddOrUpdateCredentials(IB24Credentials credentials)
        {
            lock (_lock)
            {
                IB24Credentials old = Find(credentials.Login, credentials.Sid);
                if (old != null)
                {
                    _profiles.Remove(old);
                }
                if (credentials.AutoLoginGui)
                {
                    ClearAutoLoginGui(credentials.Sid);
                }
                _profiles.Add(credentials);
                Save();
            }
        }

        public void RemoveCredentialsByLogin(string login, string sid, bool removeDir)
        {
            IB24Credentials removed;
            bool lastOfAccount;
            lock (_lock)
            {
                removed = Find(login, sid);
                if (removed == null)
                {
                    return;
                }
                _profiles.Remove(removed);
                Save();
                lastOfAccount = !_profiles.Any(p => p.Login == removed.Login);
            }
            EventHandler<ProfileRemovedEventArgs> handler = ProfileRemoved;
            if (handler != null)
            {
                // The folder is shared by every Windows user who saved the same account.
                handler(this, new ProfileRemovedEventArgs(removed, removeDir && lastOfAccount));
            }
        }

        public void SetAutoLoginGUI(IB24Credentials profile, bool value)
        {
            lock (_lock)
            {
                IB24Credentials stored = Find(profile.Login, profile.Sid);
                if (stored == null && value && !String.IsNullOrEmpty(profile.Password))
                {
                    _profiles.Add(stored = new IB24Credentials(profile, profile.Password));
                }
                if (stored == null)
                {
                    return;
                }
                if (value)
                {
                    ClearAutoLoginGui(stored.Sid);
                }
                stored.AutoLoginGui = value;
                Save();
            }
        }

        public void SetAutoLoginService(IB24Credentials profile, bool value)
        {
            lock (_lock)
            {
                IB24Credentials stored = Find(profile.Login, profile.Sid);
                if (stored == null && value && !String.IsNullOrEmpty(profile.Password))
                {
                    _profiles.Add(stored = new IB24Credentials(profile, profile.Password));
                }
                if (stored == null)
                {
                    return;
                }
                stored.AutoLoginByService = value;
                Save();
            }
        }

        /// <summary>
        /// Saves the profile as the one the client of userSid logs on with, and, when windows is
        /// set, as one the service logs on by itself.
        /// </summary>
        public void SetDefaultProfile(IB24Credentials credentials, string userSid, bool windows)
        {
            var profile = new IB24Credentials(credentials, credentials.Password) { Sid = userSid };
            profile.AutoLoginGui = true;
            profile.AutoLoginByService = windows;
            AddOrUpdateCredentials(profile);
        }

        /// <summary>
        /// No profile of userSid (of anyone for an empty sid) is logged on by itself any more.
        /// </summary>
        public void RemoveDefaultProfile(string userSid)
        {
            lock (_lock)
            {
                foreach (IB24Credentials p in _profiles.Where(p => String.IsNullOrEmpty(userSid) || p.Sid == userSid))
                {
                    p.AutoLoginGui = false;
                    p.AutoLoginByService = false;
                }
                Save();
            }
        }

        /// <summary>
        /// One account may be saved under its login and under its e-mail. After a log-on saved it
        /// under loginString, the other profiles of this Windows user for the same account
        /// (userName or userEmail) are removed; their folder stays.
        /// </summary>
        public void CheckProfileDuplicate(string loginString, string userName, string userEmail, string sid)
        {
            var names = new[] { userName, userEmail }.Where(n => !String.IsNullOrEmpty(n)).Select(n => n.ToLower()).ToList();
            string current = loginString == null ? null : loginString.ToLower();
            List<IB24Credentials> duplicates;
            lock (_lock)
            {
                duplicates = _profiles.Where(p => p.Sid == sid && p.Login != current && names.Contains(p.Login)).ToList();
            }
            foreach (IB24Credentials duplicate in duplicates)
            {
                RemoveCredentialsByLogin(duplicate.Login, sid, false);
            }
        }

        #region IIB24Profiles (the web service's view)

        IList<IAuthCredentials> IIB24Profiles.GetProfiles(string guiSid)
        {
            return GetProfiles(guiSid).Select(ToAuthCredentials).ToList();
        }

        void IIB24Profiles.SetAutoLoginGUI(string userLogin, string sid, bool value)
        {
            IB24Credentials profile = GetProfile(userLogin, sid);
            if (profile != null)
            {
                SetAutoLoginGUI(profile, value);
            }
        }

        void IIB24Profiles.SetAutoLoginService(string userLogin, bool value)
        {
            lock (_lock)
            {
                string lower = userLogin.ToLower();
                foreach (IB24Credentials p in _profiles.Where(p => p.Login == lower))
                {
                    p.AutoLoginByService = value;
                }
                Save();
            }
        }

        IAuthCredentials[] IIB24Profiles.GetDefaultUsers()
        {
            return GetDefaultUsers().Select(ToAuthCredentials).ToArray();
        }

        IAuthCredentials IIB24Profiles.GetDefaultUser(string userSid)
        {
            IB24Credentials profile = GetDefaultUser(userSid);
            return profile == null ? null : ToAuthCredentials(profile);
        }

        /// <summary>
        /// Credentials with a password are saved as a profile (under alternativeLogin when given);
        /// single sign-on credentials keep their tokens.
        /// </summary>
        void IIB24Profiles.AddOrUpdateCredentials(IAuthCredentials credentials, string alternativeLogin)
        {
            var plain = credentials as IPlainAuthCredentials;
            if (plain != null)
            {
                var profile = new IB24Credentials(alternativeLogin ?? plain.Login, new string(plain.Password), plain.Sid, new object());
                IB24Credentials old = GetProfile(profile.Login, profile.Sid);
                if (old != null)
                {
                    profile.AutoLoginGui = old.AutoLoginGui;
                    profile.AutoLoginByService = old.AutoLoginByService;
                    profile.Email = old.Email;
                    profile.SystemLogin = old.SystemLogin;
                }
                AddOrUpdateCredentials(profile);
                return;
            }
            var auto = credentials as IAutoAuthCredentials;
            if (auto != null)
            {
                SaveAlt(alternativeLogin ?? auto.Login, auto.SSOUserHash, auto.Alt, auto.OldAlt);
            }
        }

        IAuthCredentials IIB24Profiles.GetProfile(string login, string sid)
        {
            IB24Credentials profile = GetProfile(login, sid);
            return profile == null ? null : ToAuthCredentials(profile);
        }

        /// <summary>
        /// The single sign-on token of the account for its next log-on (and the one before it).
        /// </summary>
        public void SaveAlt(string login, string ssoUserHash, string alt, string oldAlt)
        {
            lock (_lock)
            {
                _alts[login.ToLower()] = new[] { ssoUserHash, alt, oldAlt };
                Save();
            }
        }

        /// <summary>
        /// A profile with a password logs on with it; one without, with its saved token.
        /// </summary>
        private IAuthCredentials ToAuthCredentials(IB24Credentials profile)
        {
            string[] alt;
            lock (_lock)
            {
                _alts.TryGetValue(profile.Login, out alt);
            }
            if (String.IsNullOrEmpty(profile.Password) && alt != null)
            {
                return new AutoAuthCredentials(profile.Login, profile.Sid, alt[0], alt[1], alt[2]);
            }
            return new PlainAuthCredentials(profile.Login, profile.Sid, (profile.Password ?? String.Empty).ToCharArray());
        }

        #endregion

        private IB24Credentials Find(string login, string sid)
        {
            if (login == null)
            {
                return null;
            }
            string lower = login.ToLower();
            return _profiles.FirstOrDefault(p => p.Login == lower && p.Sid == sid);
        }

        private void ClearAutoLoginGui(string sid)
        {
            foreach (IB24Credentials p in _profiles.Where(p => p.Sid == sid))
            {
                p.AutoLoginGui = false;
            }
        }

        private static ProfilesData Load(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return new ProfilesData();
            }
            try
            {
                byte[] data = ProtectedData.Unprotect(File.ReadAllBytes(filePath), null, DataProtectionScope.LocalMachine);
                using (var stream = new MemoryStream(data))
                {
                    return (ProfilesData)new BinaryFormatter().Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                // An unreadable file (another machine's, damaged) loses the saved profiles only.
                Logger.WriteText("Profiles file {0} cannot be read", filePath);
                Logger.WriteException(ex);
                return new ProfilesData();
            }
        }

        private void Save()
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, new ProfilesData { Profiles = _profiles, Alts = _alts });
                File.WriteAllBytes(_filePath, ProtectedData.Protect(stream.ToArray(), null, DataProtectionScope.LocalMachine));
            }
        }
    }

    /// <summary>
    /// The content of the profiles file.
    /// </summary>
    [Serializable]
    internal class ProfilesData
    {
        public List<IB24Credentials> Profiles = new List<IB24Credentials>();

        public Dictionary<string, string[]> Alts = new Dictionary<string, string[]>();
    }

    public class ProfileRemovedEventArgs : EventArgs
    {
        public ProfileRemovedEventArgs(IB24Credentials profile, bool removeDirectory)
        {
            Profile = profile;
            RemoveDirectory = removeDirectory;
        }

        public IB24Credentials Profile { get; private set; }

        public bool RemoveDirectory { get; private set; }
    }
}
