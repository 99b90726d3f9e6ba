using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using RalvoRix;

namespace galraRix.Bootstrapper.Service
{
    /// <summary>
    /// Machine facts and version folders for the Conductor. Version folders are subfolders of the
    /// service folder named after their version (e.g. "2.9.8.0"); the config's Path names one.
    /// </summary>
    internal static class SystemHelpers
    {
        private static readonly TraceSource _trace = new TraceSource(typeof(SystemHelpers).Namespace);

        public static EventWaitHandle CreateCommonEvent(string name)
        {
            return RemotingEventCreator.CreateCommonEvent(name);
        }

        /// <summary>
        /// Version of this service program.
        /// </summary>
        public static Version MyVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version; }
        }

        /// <summary>
        /// The machine's SID (its account domain), e.g. S-1-5-21-x-y-z. Where the system maps no
        /// machine name to a SID (Mono off Windows), this is traced and null is sent.
        /// </summary>
        public static string MachineSid
        {
            get
            {
                try
                {
                    return new NTAccount(Environment.MachineName).Translate(typeof(SecurityIdentifier)).Value;
                }
                catch (IdentityNotMappedException ex)
                {
                    _trace.TraceEvent(TraceEventType.Warning, 0, "Machine SID not available: " + ex.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// The folder of this service's own version below basePath.
        /// </summary>
        public static string GetDefaultPath(string basePath)
        {
            return Path.Combine(Portable(basePath), MyVersion.ToString());
        }

        /// <summary>
        /// The highest version among the version folders below basePath, or null.
        /// </summary>
        public static Version LookupForNewestVersion(string basePath)
        {
            return Directory.GetDirectories(Portable(basePath))
                .Select(GetVersionFromPath)
                .Where(v => v != null)
                .OrderByDescending(v => v)
                .FirstOrDefault();
        }

        /// <summary>
        /// The version that the path's last folder is named after, or null when it is no version.
        /// </summary>
        public static Version GetVersionFromPath(string path)
        {
            string name = Path.GetFileName(Portable(path).TrimEnd(Path.DirectorySeparatorChar));
            Version version;
            return Version.TryParse(name, out version) ? version : null;
        }

        /// <summary>
        /// Deletes the version folders beside the configured one that are older than it, keeping
        /// the last successfully started one. A folder that can't be deleted (in use) stays.
        /// </summary>
        public static void RemoveOldVersions(AutoUpdaterConfig config)
        {
            string current = Path.GetFullPath(Portable(config.Path));
            Version currentVersion = GetVersionFromPath(current);
            if (currentVersion == null)
            {
                return;
            }
            string lastSuccessful = string.IsNullOrEmpty(config.LastSuccessfulExecutionPath)
                ? null
                : Path.GetFullPath(Portable(config.LastSuccessfulExecutionPath)).TrimEnd(Path.DirectorySeparatorChar);

            foreach (string folder in Directory.GetDirectories(Path.GetDirectoryName(current.TrimEnd(Path.DirectorySeparatorChar))))
            {
                Version version = GetVersionFromPath(folder);
                if (version == null || version >= currentVersion ||
                    string.Equals(folder, lastSuccessful, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                try
                {
                    _trace.TraceInformation("Removing old version " + folder);
                    Directory.Delete(folder, true);
                }
                catch (IOException ex)
                {
                    _trace.TraceEvent(TraceEventType.Warning, 0, ex.ToString());
                }
                catch (UnauthorizedAccessException ex)
                {
                    _trace.TraceEvent(TraceEventType.Warning, 0, ex.ToString());
                }
            }
        }

        public static bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// The callers write Windows paths such as @".\"; elsewhere '\' is no separator.
        /// </summary>
        private static string Portable(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
