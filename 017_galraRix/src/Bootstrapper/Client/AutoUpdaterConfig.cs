/*
 * Deserializes the auto-updater settings from an XML file in the application's folder under the
 * common application data directory. Each Load call opens the file again, so callers always see
 * its current contents, and a missing file or bad XML throws.
 */
using System.IO;
using System.Xml.Serialization;

namespace galraRix.Bootstrapper.Client
{
    public class AutoUpdaterConfig
    {
        const string ConfigFileName = BrandingConstants.ConfigFileName;
        public string LastSuccessfulExecutionPath { get; set; }
        public string MajorUpgrade { get; set; }
        public string ClientEntryPoint { get; set; }

        static string ConfigFilePath
        {
            get
            {
                // Resolves, for example, to "<CommonApplicationData>\galraRix\bootsrapper.config".
                var commonAppDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
                var appName = BrandingConstants.AppName;
                var appDir = Path.Combine(commonAppDataPath, appName);
                return Path.Combine(appDir, ConfigFileName);
            }
        }

        public static AutoUpdaterConfig Load()
        {
            var xmlSer = new XmlSerializer(typeof(AutoUpdaterConfig));
            using (var stream = File.OpenRead(ConfigFilePath))
            {
                var config = (AutoUpdaterConfig)xmlSer.Deserialize(stream);
                return config;
            }
        }
    }
}
