using System;
using System.IO;
using System.Reflection;
using galraRix.Bootstrapper.Service;
using Xunit;

namespace Tests.BootstrapperConfig
{
    /// <summary>
    /// The config file's place is fixed by the code (%ProgramData%\galraRix, /usr/share/galraRix
    /// under Mono); a file found there is put back after each test.
    /// </summary>
    public class BootstrapperConfigTests : IDisposable
    {
        private readonly string _path = AutoUpdaterConfig.ConfigFilePath;
        private readonly string _backup;
        private readonly bool _createdFolder;
        private readonly string _temp = Path.Combine(Path.GetTempPath(), "BootstrapperConfigTests-" + Guid.NewGuid().ToString("N"));

        public BootstrapperConfigTests()
        {
            _createdFolder = !Directory.Exists(Path.GetDirectoryName(_path));
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            if (File.Exists(_path))
            {
                _backup = File.ReadAllText(_path);
                File.Delete(_path);
            }
            Directory.CreateDirectory(_temp);
        }

        public void Dispose()
        {
            File.Delete(_path);
            if (_backup != null) File.WriteAllText(_path, _backup);
            if (_createdFolder) Directory.Delete(Path.GetDirectoryName(_path));
            Directory.Delete(_temp, true);
        }

        [Fact]
        public void Config_round_trip_keeps_values_and_a_shorter_save_leaves_no_tail()
        {
            AutoUpdaterConfig created = AutoUpdaterConfig.Create();
            Assert.Equal("galraRix.exe", created.ServiceEntryPoint);
            Assert.Equal("restoreMsSqlApp.exe", created.MsSqlRecoveryEntryPoint);

            created.Path = "2.9.8.0";
            created.LastSuccessfulExecutionPath = "2.9.8.0";
            created.MajorUpgrade = @"C:\ProgramData\galraRix\a rather long path to the installer of the next version\setup.msi";
            created.ConductAU = false;
            created.Save();

            AutoUpdaterConfig loaded = AutoUpdaterConfig.Load();
            Assert.Equal("2.9.8.0", loaded.Path);
            Assert.Equal(created.MajorUpgrade, loaded.MajorUpgrade);
            Assert.False(loaded.ConductAU);
            Assert.Equal("clientApp.exe", loaded.ClientEntryPoint);

            loaded.MajorUpgrade = null;
            loaded.Save();
            Assert.Null(AutoUpdaterConfig.Load().MajorUpgrade);
        }

        [Fact]
        public void An_untagged_config_is_migrated_and_saved_once()
        {
            File.WriteAllText(_path, "<?xml version=\"1.0\"?><AutoUpdaterConfig><Path>2.9.0.0</Path><ConductAU>false</ConductAU></AutoUpdaterConfig>");

            AutoUpdaterConfig loaded = AutoUpdaterConfig.Load();
            Assert.True(loaded.ConductAU);
            Assert.Equal(AutoUpdaterConfig.MigrationTag298, loaded.MigrationTag);
            Assert.Null(loaded.ServiceEntryPoint);
            Assert.Contains("<MigrationTag>" + AutoUpdaterConfig.MigrationTag298 + "</MigrationTag>", File.ReadAllText(_path));

            loaded.ConductAU = false;
            loaded.Save();
            Assert.False(AutoUpdaterConfig.Load().ConductAU);
        }

        [Fact]
        public void A_config_without_path_gets_the_defaults_in_memory_only()
        {
            const string content = "<?xml version=\"1.0\"?><AutoUpdaterConfig><ConductAU>false</ConductAU></AutoUpdaterConfig>";
            File.WriteAllText(_path, content);

            AutoUpdaterConfig loaded = AutoUpdaterConfig.Load();
            Assert.True(loaded.ConductAU);
            Assert.Equal("galraRix.exe", loaded.ServiceEntryPoint);
            Assert.Equal("clientApp.exe", loaded.ClientEntryPoint);
            Assert.Equal(content, File.ReadAllText(_path));
        }

        private static object Helpers(string method, params object[] args)
        {
            Type helpers = typeof(AutoUpdaterConfig).Assembly.GetType("galraRix.Bootstrapper.Service.SystemHelpers");
            return helpers.GetMethod(method, BindingFlags.Public | BindingFlags.Static).Invoke(null, args);
        }

        [Fact]
        public void The_newest_version_folder_is_chosen_and_older_ones_are_removed()
        {
            foreach (string name in new[] { "1.9.0.0", "2.9.0.0", "2.10.0.0", "3.0.0.0", "tools" })
            {
                Directory.CreateDirectory(Path.Combine(_temp, name));
            }
            File.WriteAllText(Path.Combine(_temp, "9.9.9.9"), "a file, no folder");

            Assert.Equal(new Version(3, 0, 0, 0), Helpers("LookupForNewestVersion", _temp));
            Assert.Equal(new Version(2, 9, 8, 0), Helpers("GetVersionFromPath", @".\2.9.8.0"));
            Assert.Null(Helpers("GetVersionFromPath", Path.Combine(_temp, "tools")));

            // 2.10 runs; 1.9 started last successfully; 2.9 is older than both and goes.
            var config = new AutoUpdaterConfig
            {
                Path = Path.Combine(_temp, "2.10.0.0"),
                LastSuccessfulExecutionPath = Path.Combine(_temp, "1.9.0.0")
            };
            Helpers("RemoveOldVersions", config);

            Assert.False(Directory.Exists(Path.Combine(_temp, "2.9.0.0")));
            foreach (string name in new[] { "1.9.0.0", "2.10.0.0", "3.0.0.0", "tools" })
            {
                Assert.True(Directory.Exists(Path.Combine(_temp, name)), name);
            }
        }
    }
}
