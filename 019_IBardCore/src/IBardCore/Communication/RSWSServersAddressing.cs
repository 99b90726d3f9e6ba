/*
 * Picks the two service addresses from a configuration section, falling back to built-in defaults
 * where the section leaves one empty, and lets later ConfigureAddresses calls replace only those
 * defaulted addresses. NormalizeAddresses separately appends each service's path to base
 * addresses.
 */
namespace IBardCore.Communication {
    using System.Linq;

    using IBardCore.Properties;
    using JalraNia.Configuration;

    public class RSWSServersAddressing : ServersAddressing {
        readonly bool rsAddressFromConfig;
        private readonly bool wsAddressFromConfig;

        public RSWSServersAddressing(ServersConfigurationSection section) {
            this.Addresses[AddressName.DalnerixServices] = new[] { string.IsNullOrEmpty(section.WsAddress) ? Settings.Default.IBardCore_OnlineBackup_OnlineBackupBean : section.WsAddress };
            this.Addresses[AddressName.RepreService] = new[] { string.IsNullOrEmpty(section.RsAddress) ? "http://203.0.113.72:20010" : section.RsAddress };
            this.Current[AddressName.RepreService] = 0;
            this.Current[AddressName.DalnerixServices] = 0;
            // True when the section left the address empty, so the default is in use and a later
            // ConfigureAddresses may replace it; false keeps the section's address fixed.
            this.rsAddressFromConfig = string.IsNullOrEmpty(section.RsAddress);
            this.wsAddressFromConfig = string.IsNullOrEmpty(section.WsAddress);
        }

        public override void ConfigureAddresses(AddressName name, string[] addresses) {
            // A non-empty section value wins, so an update for that service is dropped; for
            // example, a set RsAddress means any RepreService update is ignored.
            if ((name == AddressName.RepreService) && (!this.rsAddressFromConfig))
                return;

            if ((name == AddressName.DalnerixServices) && (!this.wsAddressFromConfig))
                return;

            base.ConfigureAddresses(name, addresses);
        }

        public static string[] NormalizeAddresses(AddressName name, string[] addresses) {
            if (name == AddressName.RepreService)
                return addresses.Select(c => c + "/Approval").ToArray();

            if (name == AddressName.DalnerixServices)
                return addresses.Select(c => string.Format("{0}/CCBeans/OnlineBackupBean", c)).ToArray();

            return addresses;
        }
    }
}
