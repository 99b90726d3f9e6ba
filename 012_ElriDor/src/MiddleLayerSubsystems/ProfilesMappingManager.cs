using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using IBardCore;
using Utils;

namespace MiddleLayerSubsystems
{
    /// <summary>
    /// Which folder under the user data directory holds the data of an account (its profile
    /// folder). A new account gets a folder named after its profile hash; a folder of an older
    /// version, named after the account's login, e-mail or system login, is taken over for that
    /// account. The choice is kept in a mapping file beside the folders, so that it stays the same
    /// after the account's names change. When a profile is removed with its folder, the folder
    /// and its entry go.
    /// </summary>
    public class ProfilesMappingManager
    {
        private const string MappingFileName = "profilesMapping.xml";

        private readonly object _lock = new object();
        private readonly IB24Profiles _profiles;
        private readonly string _userDataDirectory;

        public ProfilesMappingManager(IB24Profiles profiles)
            : this(profiles, CoreSettings.UserDataDirectory)
        {
        }

        public ProfilesMappingManager(IB24Profiles profiles, string userDataDirectory)
        {
            _profiles = profiles;
            _userDataDirectory = userDataDirectory;
            _profiles.ProfileRemoved += ProfileRemoved;
        }

        private string MappingFilePath
        {
            get { return Path.Combine(_userDataDirectory, MappingFileName); }
        }

        /// <summary>
        /// The profile folder name of the account; the names of the account are those it logged
        /// on with (null when unknown).
        /// </summary>
        public string GetProfileDirName(string profileHash, string systemLogin, string email, string login)
        {
            lock (_lock)
            {
                List<ProfileMapping> mappings = Load();
                ProfileMapping mapping = mappings.FirstOrDefault(m => m.ProfileHash == profileHash);
                if (mapping == null)
                {
                    string oldDir = new[] { systemLogin, email, login }
                        .FirstOrDefault(n => !String.IsNullOrEmpty(n) && n.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
                                             && Directory.Exists(Path.Combine(_userDataDirectory, n))
                                             && !mappings.Any(m => String.Equals(m.DirName, n, StringComparison.OrdinalIgnoreCase)));
                    mapping = new ProfileMapping { ProfileHash = profileHash, DirName = oldDir ?? profileHash };
                    mappings.Add(mapping);
                }
                mapping.Names = new[] { systemLogin, email, login }.Where(n => !String.IsNullOrEmpty(n)).Distinct().ToArray();
                Save(mappings);
                return mapping.DirName;
            }
        }

        private void ProfileRemoved(object sender, ProfileRemovedEventArgs e)
        {
            if (!e.RemoveDirectory)
            {
                return;
            }
            lock (_lock)
            {
                List<ProfileMapping> mappings = Load();
                ProfileMapping mapping = mappings.FirstOrDefault(m => m.Names != null && m.Names.Contains(e.Profile.Login));
                if (mapping == null)
                {
                    return;
                }
                try
                {
                    string dir = Path.Combine(_userDataDirectory, mapping.DirName);
                    if (Directory.Exists(dir))
                    {
                        Directory.Delete(dir, true);
                    }
                }
                catch (Exception ex)
                {
                    // A folder still in use (its account is logged on) stays.
                    Logger.WriteException(ex);
                    return;
                }
                mappings.Remove(mapping);
                Save(mappings);
            }
        }

        private List<ProfileMapping> Load()
        {
            if (!File.Exists(MappingFilePath))
            {
                return new List<ProfileMapping>();
            }
            using (var stream = File.OpenRead(MappingFilePath))
            {
                return (List<ProfileMapping>)new XmlSerializer(typeof(List<ProfileMapping>)).Deserialize(stream);
            }
        }

        private void Save(List<ProfileMapping> mappings)
        {
            using (var stream = File.Create(MappingFilePath))
            {
                new XmlSerializer(typeof(List<ProfileMapping>)).Serialize(stream, mappings);
            }
        }
    }

    /// <summary>
    /// One entry of the mapping file.
    /// </summary>
    public class ProfileMapping
    {
        public string ProfileHash { get; set; }

        public string DirName { get; set; }

        public string[] Names { get; set; }
    }
}
