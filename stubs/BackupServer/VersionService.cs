// Stand-in for the backup server (see BackupServer.csproj): the update service that 006's updater asks
// (VersionServiceClient over a basic HTTP binding; 015's galraRixService.exe.config names
// http://127.0.0.1:8731/versionService). The versions it offers are the subfolders of the versions folder
// of its settings ("2.1.0.0/" with the files of that version); their files are served by the web service
// under /versions/<version>/.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using galraRix.Shared.Messages;
using Microsoft.ApplicationBlocks.Updater.ActivationProcessors;
using Microsoft.ApplicationBlocks.Updater.VersionService;

namespace BackupServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class VersionService : IVersionService, IDisposable
    {
        /// <summary>The deploy processor's property of the target folder (its hidden-string key 587982247).</summary>
        private const string TargetLocationKey = "587982247";

        private readonly ServerSettings settings;
        private ServiceHost host;

        public VersionService(ServerSettings settings)
        {
            this.settings = settings;
        }

        public void Start()
        {
            string address = string.Format("http://127.0.0.1:{0}/versionService", settings.VersionServicePort);
            host = new ServiceHost(this);
            // Exact: the endpoint listens on 127.0.0.1 only, not on every address.
            host.AddServiceEndpoint(typeof(IVersionService), new BasicHttpBinding { HostNameComparisonMode = HostNameComparisonMode.Exact }, address);
            host.Open();
            Log.Write("Update service on {0}", address);
        }

        public void Dispose()
        {
            if (host != null)
            {
                try { host.Close(); } catch (Exception) { host.Abort(); }
            }
        }

        internal static string NewestVersion(ServerSettings settings)
        {
            Version newest = Versions(settings).FirstOrDefault();
            return newest == null ? null : newest.ToString();
        }

        private static Version[] Versions(ServerSettings settings)
        {
            string folder = settings.Resolve(settings.VersionsFolder);
            if (!Directory.Exists(folder))
                return new Version[0];
            return Directory.GetDirectories(folder)
                .Select(d => { Version v; return Version.TryParse(Path.GetFileName(d), out v) ? v : null; })
                .Where(v => v != null).OrderByDescending(v => v).ToArray();
        }

        /// <summary>
        /// Offers the newest version above the client's: its files (relative paths), served from the web
        /// service, deployed into the folder named after the version beside the hosting service. A new
        /// major version number is a major upgrade (its folder holds the installer).
        /// </summary>
        public UpdateInfo CheckForUpdate(VersionInfromation versionInformation)
        {
            Version current = versionInformation == null ? null : versionInformation.CurrentVersion;
            Version newest = Versions(settings).FirstOrDefault();
            if (newest == null || (current != null && newest <= current))
                return new UpdateInfo { Message = "No newer version than " + current + "." };

            string folder = Path.Combine(settings.Resolve(settings.VersionsFolder), newest.ToString());
            string[] files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                .Select(f => f.Substring(folder.Length + 1).Replace(Path.DirectorySeparatorChar, '/')).OrderBy(f => f, StringComparer.Ordinal).ToArray();
            Guid manifestId;
            using (var md5 = MD5.Create())
                manifestId = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes("version " + newest)));
            Log.Write("Update check of {0}: offering {1}", current, newest);
            return new UpdateInfo
            {
                Message = "Version " + newest + " is available.",
                ManifestId = manifestId,
                Version = newest.ToString(),
                Description = "Version " + newest,
                IsMajorUpgrade = current != null && newest.Major > current.Major,
                CanDownloadNow = true,
                FilesBase = string.Format("http://127.0.0.1:{0}/versions/{1}/", settings.WebServicePort, newest),
                Files = files.Select(f => new FileEntry { Source = f }).ToArray(),
                ActivationProcessors = new[]
                {
                    new ActivationProcessor
                    {
                        Type = typeof(ApplicationDeployProcessor).FullName,
                        Properties = new[] { new KeyValuePair { Key = TargetLocationKey, Value = newest.ToString() } }
                    }
                }
            };
        }
    }
}
