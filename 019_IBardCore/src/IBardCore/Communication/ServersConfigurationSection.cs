using System.Configuration;

namespace IBardCore.Communication
{
    /// <summary>
    /// The service (WS) and RS addresses from the program's configuration file, section
    /// "serversConfiguration" (attributes wsAddress, rsAddress). An empty value leaves the built-in
    /// default; a missing section gives empty values.
    /// </summary>
    public class ServersConfigurationSection : ConfigurationSection
    {
        public const string SectionName = "serversConfiguration";

        public static ServersConfigurationSection GetConfiguration()
        {
            return (ConfigurationManager.GetSection(SectionName) as ServersConfigurationSection) ?? new ServersConfigurationSection();
        }

        [ConfigurationProperty("wsAddress", DefaultValue = "")]
        public string WsAddress
        {
            get { return (string)this["wsAddress"]; }
            set { this["wsAddress"] = value; }
        }

        [ConfigurationProperty("rsAddress", DefaultValue = "")]
        public string RsAddress
        {
            get { return (string)this["rsAddress"]; }
            set { this["rsAddress"] = value; }
        }
    }

    /// <summary>
    /// Lets the configuration file report another client version to the service, section
    /// "versionImpersonation" (attribute version); a missing section or empty value keeps the
    /// program's own version.
    /// </summary>
    public class VersionImpersonationSection : ConfigurationSection
    {
        public const string SectionName = "versionImpersonation";

        public static VersionImpersonationSection GetConfiguration()
        {
            return (ConfigurationManager.GetSection(SectionName) as VersionImpersonationSection) ?? new VersionImpersonationSection();
        }

        [ConfigurationProperty("version", DefaultValue = "")]
        public string Version
        {
            get { return (string)this["version"]; }
            set { this["version"] = value; }
        }
    }
}
