/*
 * Reads the optional SynchronizationConfiguration section from the application configuration and
 * exposes its twoWayAutoBackup flag.
 */
using System.Configuration;



namespace JalvoMex.Configuration
{
    public class SynchronizationConfig : ConfigurationSection
    {
        static public SynchronizationConfig GetConfig()
        {

            // When the section is absent, a new instance is returned, and its TwoWayAutoBackup
            // falls back to the default of true.
            return (SynchronizationConfig)ConfigurationManager.GetSection("SynchronizationConfiguration") ?? new SynchronizationConfig();
        }

     

        [ConfigurationProperty("twoWayAutoBackup", DefaultValue = true)]
        public bool TwoWayAutoBackup
        {
            get
            {
                return (bool)this["twoWayAutoBackup"];
            }
        }

    }
}
