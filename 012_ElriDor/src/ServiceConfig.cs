/*
 * Reads the service settings, currently just the shared-files folder, from an XML file, or falls
 * back to defaults written back to that path. LoadServiceConfig is the entry point, and it calls
 * CreateAndSaveNewAppConfig, which calls SaveAppConfig, whenever the file is absent or cannot be
 * read.
 */
using System;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using Utils;
using IBardCore;

namespace ElriDor
{
    [XmlRootAttribute("ServiceConfig")]
    public class ServiceConfig
    {
        /// <summary>
        /// XmlSerializer runs this constructor before filling properties, so a file lacking
        /// SharedFilesLocation keeps this default.
        /// </summary>
        public ServiceConfig()
        {
            // Arguments are folder, name, separator, so with folder C:\ProgramData and name N the
            // result is C:\ProgramData\N\, ending in a separator.
            _sharedFilesLocation = String.Format("{0}{2}{1}{2}", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Language.Resource.AppName, Path.DirectorySeparatorChar);
        }

        private string _sharedFilesLocation;
        public string SharedFilesLocation
        {
            get
            {
                return _sharedFilesLocation;
            }
            set
            {
                _sharedFilesLocation = value;
            }
        }

        public static ServiceConfig LoadServiceConfig(string serviceConfigPath)
        {
            ServiceConfig serviceConfig = new ServiceConfig();

            try
            {
                if (File.Exists(serviceConfigPath))
                {
                    using (Stream stream = new FileStream(serviceConfigPath, FileMode.Open, FileAccess.Read, FileShare.None))
                    using (XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(ServiceConfig));
                        serviceConfig = (ServiceConfig)serializer.Deserialize(reader);
                    }
                }
                else
                {
                    serviceConfig = CreateAndSaveNewAppConfig(serviceConfigPath);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including malformed XML, leads to the existing file being
                // overwritten with defaults.
                Logger.WriteException(ex);
                serviceConfig = CreateAndSaveNewAppConfig(serviceConfigPath);
            }

            return serviceConfig;
        }

        private static ServiceConfig CreateAndSaveNewAppConfig(string serviceConfigPath)
        {
            ServiceConfig serviceConfig = new ServiceConfig();
            SaveAppConfig(serviceConfig, serviceConfigPath);

            return serviceConfig;
        }

        private static void SaveAppConfig(ServiceConfig config, string path)
        {
            try
            {
                // FileMode.Create truncates an existing file before writing.
                using (Stream stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(ServiceConfig));
                    serializer.Serialize(stream, config);
                }
            }
            catch (Exception ex)
            {
                // Write errors are only logged, so the caller still receives the in-memory
                // defaults.
                Logger.WriteException(ex);
            }
        }
    }
}
