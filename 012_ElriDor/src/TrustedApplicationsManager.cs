using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using JalraNia.HighLevelLogic.GUI;
using ServiceClientCommon;

namespace ElriDor
{
    /// <summary>
    /// Which programs may use the API for which Windows user. A program the user has trusted for
    /// good (ApplicationTrustLevel.Permanent) is kept in the trusted applications file
    /// (trustedApps.xml); any other program is put to the user, through the administrator, each
    /// time it asks.
    /// </summary>
    public class TrustedApplicationsManager
    {
        private readonly object _lock = new object();
        private readonly string _filePath;
        private readonly IServiceAdministrator _administrator;

        public TrustedApplicationsManager(string filePath, IServiceAdministrator administrator)
        {
            _filePath = filePath;
            _administrator = administrator;
        }

        /// <summary>
        /// The trust of the program at applicationPath for the Windows user userSid. Only
        /// Permanent and OnlyNow let the program in.
        /// </summary>
        public ApplicationTrustLevel CheckApplication(string applicationPath, string userSid)
        {
            lock (_lock)
            {
                if (Load().Any(a => IsSame(a, applicationPath, userSid)))
                {
                    return ApplicationTrustLevel.Permanent;
                }
            }
            ApplicationTrustLevel level = _administrator.CanUseApi(applicationPath, new GuiProviderContext(userSid));
            if (level == ApplicationTrustLevel.Permanent)
            {
                lock (_lock)
                {
                    List<TrustedApplication> apps = Load();
                    if (!apps.Any(a => IsSame(a, applicationPath, userSid)))
                    {
                        apps.Add(new TrustedApplication { Path = applicationPath, Sid = userSid });
                        Save(apps);
                    }
                }
            }
            return level;
        }

        public static bool IsTrusted(ApplicationTrustLevel level)
        {
            return level == ApplicationTrustLevel.Permanent || level == ApplicationTrustLevel.OnlyNow;
        }

        private static bool IsSame(TrustedApplication app, string path, string sid)
        {
            return String.Equals(app.Path, path, StringComparison.OrdinalIgnoreCase) && app.Sid == sid;
        }

        private List<TrustedApplication> Load()
        {
            if (!File.Exists(_filePath))
            {
                return new List<TrustedApplication>();
            }
            using (var stream = File.OpenRead(_filePath))
            {
                return (List<TrustedApplication>)new XmlSerializer(typeof(List<TrustedApplication>)).Deserialize(stream);
            }
        }

        private void Save(List<TrustedApplication> apps)
        {
            using (var stream = File.Create(_filePath))
            {
                new XmlSerializer(typeof(List<TrustedApplication>)).Serialize(stream, apps);
            }
        }
    }

    /// <summary>
    /// One entry of the trusted applications file.
    /// </summary>
    public class TrustedApplication
    {
        public string Path { get; set; }

        public string Sid { get; set; }
    }
}
