using System;
using System.IO;
using System.Reflection;
using System.Threading;
using galraRix.Bootstrapper.Service;
using Microsoft.ApplicationBlocks.Updater;
using Microsoft.ApplicationBlocks.Updater.VersionService;
using Xunit;

namespace Tests.UpdateCycle
{
    /// <summary>
    /// A manifest is downloaded (file:// base) and activated by the updater; the Conductor's
    /// activation handler then either switches the config to the new version folder (minor
    /// update) or records the installer of a major upgrade.
    /// </summary>
    public class UpdateCycleTests : IDisposable
    {
        private const string DeployProcessor = "Microsoft.ApplicationBlocks.Updater.ActivationProcessors.ApplicationDeployProcessor";
        // Hidden-string key of the deploy processor's target folder (Settings.GetString(587982247)).
        private const string TargetLocationKey = "587982247";

        // The updater keeps its downloads in <temp>/<application id>/Updates.
        private static readonly string AppId = "UpdateCycleTests-" + Guid.NewGuid().ToString("N");
        private readonly string _dir = Path.Combine(Path.GetTempPath(), AppId, Guid.NewGuid().ToString("N"));
        private readonly ApplicationUpdaterManager _updater = ApplicationUpdaterManager.GetUpdater(AppId + "/" + Guid.NewGuid().ToString("N"));
        private readonly AutoUpdaterConfig _config = new AutoUpdaterConfig { Path = "2.0.0.0", ServiceEntryPoint = "galraRix.exe" };
        private readonly object _conductor;

        public UpdateCycleTests()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "src", "sub"));
            File.WriteAllText(Path.Combine(_dir, "src", "galraRix.exe"), "service program 2.1");
            File.WriteAllText(Path.Combine(_dir, "src", "sub", "lib.dll"), "library");
            File.WriteAllText(Path.Combine(_dir, "src", "setup.msi"), "installer");
            File.WriteAllText(Path.Combine(_dir, "src", "readme.txt"), "notes");
            typeof(AutoUpdaterConfig).GetField("_myPath", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(_config, Path.Combine(_dir, "bootsrapper.config"));

            Type conductorType = typeof(AutoUpdaterConfig).Assembly.GetType("galraRix.Bootstrapper.Service.Conductor");
            _conductor = Activator.CreateInstance(conductorType, true);
            conductorType.GetField("_config", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_conductor, _config);
            _updater.ActivationCompleted += (EventHandler<ActivationCompleteEventArgs>) Delegate.CreateDelegate(
                typeof(EventHandler<ActivationCompleteEventArgs>), _conductor,
                conductorType.GetMethod("UpdaterActivationCompleted", BindingFlags.NonPublic | BindingFlags.Instance));
            // As the Conductor does once a download is complete.
            _updater.DownloadCompleted += (s, e) => _updater.Activate(e.Manifest);
        }

        public void Dispose()
        {
            _updater.CancelPendingUpdates();
            Directory.Delete(Path.Combine(Path.GetTempPath(), AppId), true);
        }

        private Manifest Run(string version, bool major, params string[] files)
        {
            var info = new UpdateInfo
            {
                ManifestId = Guid.NewGuid(),
                Version = version,
                IsMajorUpgrade = major,
                CanDownloadNow = true,
                FilesBase = new Uri(Path.Combine(_dir, "src") + "/").AbsoluteUri,
                Files = Array.ConvertAll(files, f => new FileEntry { Source = f }),
                ActivationProcessors = new[]
                {
                    new ActivationProcessor
                    {
                        Type = DeployProcessor,
                        Properties = new[] { new KeyValuePair { Key = TargetLocationKey, Value = Path.Combine(_dir, version) } }
                    }
                }
            };
            var manifest = new Manifest(info) { Apply = true };

            var done = new ManualResetEvent(false);
            Exception error = null;
            _updater.ActivationCompleted += (s, e) => done.Set();
            _updater.DownloadError += (s, e) => { error = e.Exception; done.Set(); };
            _updater.ActivationError += (s, e) => { error = e.Exception; done.Set(); };

            _updater.BeginDownload(manifest);
            Assert.True(done.WaitOne(TimeSpan.FromSeconds(30)), "no end of the update cycle");
            if (error != null) throw error;
            return manifest;
        }

        [Fact]
        public void Minor_update_switches_the_config_to_the_new_version_folder()
        {
            Run("2.1.0.0", false, "galraRix.exe", "sub/lib.dll");

            string folder = Path.Combine(_dir, "2.1.0.0");
            Assert.Equal("service program 2.1", File.ReadAllText(Path.Combine(folder, "galraRix.exe")));
            Assert.True(File.Exists(Path.Combine(folder, "sub", "lib.dll")));
            Assert.Equal(folder, _config.Path);
            Assert.Null(_config.MajorUpgrade);
            Assert.Contains(folder, File.ReadAllText(Path.Combine(_dir, "bootsrapper.config")));
        }

        [Fact]
        public void Major_upgrade_records_its_installer_and_keeps_the_running_version()
        {
            // The first .msi or .exe of the manifest is its installer.
            Run("3.0.0.0", true, "readme.txt", "setup.msi");

            Assert.Equal(Path.Combine(_dir, "3.0.0.0", "setup.msi"), _config.MajorUpgrade);
            Assert.Equal("3.0.0.0", _config.MajorUpgradeVersion);
            Assert.Equal("2.0.0.0", _config.Path);
        }

        [Fact]
        public void Major_upgrade_without_an_installer_is_not_recorded()
        {
            _config.MajorUpgrade = "old";
            Run("3.0.0.0", true, "readme.txt");

            Assert.Null(_config.MajorUpgrade);
            Assert.Equal("2.0.0.0", _config.Path);
        }

        [Fact]
        public void A_missing_file_fails_the_download_and_deploys_nothing()
        {
            Assert.ThrowsAny<Exception>(() => Run("2.2.0.0", false, "galraRix.exe", "missing.dll"));

            Assert.False(Directory.Exists(Path.Combine(_dir, "2.2.0.0")));
            Assert.Equal("2.0.0.0", _config.Path);
        }
    }
}
