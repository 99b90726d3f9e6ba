using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using IBardCore;
using Utils;

namespace MiddleLayerSubsystems
{
    /// <summary>
    /// The saved log-on profiles of every Windows user of this machine, kept by the service in one
    /// file (CoreSettings.ProfilesFilePath, encrypted for this machine). A profile is one account
    /// (login, lower case) for one Windows user (sid). Its AutoLoginGui flag marks the profile the
    /// client of that Windows user logs on with by itself (at most one per sid: the "default
    /// user" of the sid); its AutoLoginByService flag makes the service log it on by itself (the
    /// "default users" of the auto-logon timer).
    /// </summary>
    public class IB24Profiles
    {
        private readonly object _lock = new object();
        private readonly string _filePath;
        private List<IB24Credentials> _profiles;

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
            _profiles = Load(filePath);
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

        private static List<IB24Credentials> Load(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return new List<IB24Credentials>();
            }
            try
            {
                byte[] data = ProtectedData.Unprotect(File.ReadAllBytes(filePath), null, DataProtectionScope.LocalMachine);
                using (var stream = new MemoryStream(data))
                {
                    return (List<IB24Credentials>)new BinaryFormatter().Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                // An unreadable file (another machine's, damaged) loses the saved profiles only.
                Logger.WriteText("Profiles file {0} cannot be read", filePath);
                Logger.WriteException(ex);
                return new List<IB24Credentials>();
            }
        }

        private void Save()
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, _profiles);
                File.WriteAllBytes(_filePath, ProtectedData.Protect(stream.ToArray(), null, DataProtectionScope.LocalMachine));
            }
        }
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
