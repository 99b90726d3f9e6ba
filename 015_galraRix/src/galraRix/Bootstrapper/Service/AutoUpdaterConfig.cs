/*
 * Holds bootstrapper settings stored as XML in one file under the common application data folder,
 * and loads, defaults, migrates and saves them. Load deserializes the file and applies defaults
 * when Path is empty. It then migrates: a config without a migration tag gets the current tag and
 * ConductAU on, and is written back at once. Create builds a defaulted instance and writes it.
 * _myPath is set only by LoadInternal and Create, so only instances from those have a file to save
 * to.
 */
namespace galraRix.Bootstrapper.Service
{
    using System;
    using System.IO;
    using System.Threading;
    using System.Xml.Serialization;

    public sealed class AutoUpdaterConfig
    {
        /// <summary>
        /// This is the tag written by both SetDefaults and Migrate. Migrate treats any non-empty
        /// tag as already migrated.
        /// </summary>
        public static string MigrationTag298 = "2.9.8";

        private string _myPath;

        public string LastSuccessfulExecutionPath { get; set; }

        public string Path { get; set; }

        public string ServiceEntryPoint { get; set; }
        public string ClientEntryPoint { get; set; }
        public string MsSqlRecoveryEntryPoint { get; set; }

        public bool ConductAU { get; set; }

        public bool AcceptBetaUpdates { get; set; }

        public string MajorUpgrade { get; set; }
        public string MajorUpgradeVersion { get; set; }

        public string MigrationTag { get; set; }

        private static string DefaultServiceEntryPoint
        {
            get { return "galraRix.exe";}
        }

        private static string DefaultClientEntryPoint
        {
            get { return "clientApp.exe"; }
        }

        private static string DefaultMsSqlRecoveryEntryPoint
        {
            get { return "restoreMsSqlApp.exe"; }
        }

        public void Save()
        {
            Save(false);
        }

        private void Save(bool inRecursion)
        {
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof (AutoUpdaterConfig));
                if (File.Exists(_myPath))
                {
                    using (FileStream fs = File.OpenWrite(_myPath))
                    {
                        xs.Serialize(fs, this);
                        // OpenWrite does not shorten an existing file, so the length is cut to
                        // what was just written. Without this, a shorter document would leave old
                        // bytes at its end.
                        fs.SetLength(fs.Position);
                    }
                }
                else
                {
                    using (FileStream fs = File.Create(_myPath))
                    {
                        xs.Serialize(fs, this);
                    }
                }
            }
            catch (IOException)
            {
                // One retry after 100 ms covers a passing IO failure such as the file being in
                // use. The retry runs with inRecursion true, so a second failure is rethrown.
                if(!inRecursion)
                {
                    Thread.Sleep(100);
                    Save(true);
                }
                else
                {
                    throw;
                }
                                
            }
            catch (InvalidOperationException)
            {
                // XmlSerializer reports serialization failures as InvalidOperationException, and
                // these get the same single retry.
                if(!inRecursion)
                {
                    Thread.Sleep(100);
                    Save(true);
                }
                else
                {
                    throw;
                }
            }
            
        }

        public static AutoUpdaterConfig Load()
        {
            AutoUpdaterConfig config = LoadInternal();

            AutoUpdaterConfig migrated = Migrate(config);

            // A null from Migrate means nothing changed, so nothing is written.
            if(migrated == null)
            {
                return config;
            }

            migrated.Save();
            return migrated;
        }

        private static AutoUpdaterConfig LoadInternal()
        {
            XmlSerializer xs = new XmlSerializer(typeof (AutoUpdaterConfig));
            using (FileStream fs = File.OpenRead(ConfigFilePath))
            {
                var obj = (AutoUpdaterConfig) xs.Deserialize(fs);
                // SetDefaults leaves Path empty, so a config without a Path gets the defaults
                // again on every load. That replaces whatever entry points it stored.
                if (string.IsNullOrEmpty(obj.Path))
                {
                    SetDefaults(obj);
                }
                obj._myPath = ConfigFilePath;
                return obj;
            }
        }


        public static AutoUpdaterConfig Migrate(AutoUpdaterConfig config)
        {
            // Returns the same instance it changed, not a copy.
            if (string.IsNullOrEmpty(config.MigrationTag))
            {
                config.MigrationTag = MigrationTag298;
                config.ConductAU = true;
                return config;
            }
            return null;
        }

        public static AutoUpdaterConfig Create()
        {
            AutoUpdaterConfig config = new AutoUpdaterConfig();
            SetDefaults(config);
            config._myPath = ConfigFilePath;
            config.Save();
            return config;
        }

        public static string ConfigFilePath
        {
            get
            {
                // Example: with common application data at C:\ProgramData, the result is
                // C:\ProgramData\galraRix\bootsrapper.config.
                string appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                string iBardPath = System.IO.Path.Combine(appDataFolderPath,  BrandingConstants.AppName);
                return System.IO.Path.Combine(iBardPath, BrandingConstants.ConfigFileName);
            }
        }

        private static void SetDefaults(AutoUpdaterConfig config)
        {
            config.ServiceEntryPoint = DefaultServiceEntryPoint;
            config.ClientEntryPoint = DefaultClientEntryPoint;
            config.MsSqlRecoveryEntryPoint = DefaultMsSqlRecoveryEntryPoint;

            config.MigrationTag = MigrationTag298;
            config.ConductAU = true;
        }

      
    }
}
