using System;

namespace JalraNia.Configuration
{
    /// <summary>
    /// Keeps a separate list and a separate current position for each AddressName, so moving to the
    /// next address for one type leaves the other types unchanged.
    /// </summary>
    public interface IServersAddressing
    {
        /// <summary>
        /// Returns current address
        /// </summary>
        /// <param name="name">Type of address</param>
        /// <returns></returns>
        string GetCurrentAddress(AddressName name);

        /// <summary>
        /// Gets next address on the list; if there is no next address, returns the first address;
        /// that disables changes of address - it works independently for each address type
        /// </summary>
        /// <param name="name">Type of address</param>
        /// <returns></returns>
        string NextAddress(AddressName name);

        /// <summary>
        /// Configure available addresses
        /// </summary>
        /// <param name="name">Type of address</param>
        /// <param name="addresses">List of addresses of given type</param>
        void ConfigureAddresses(AddressName name, string[] addresses);

        /// <summary>
        /// Raised when the set of addresses changes. Handlers should read the current address again
        /// rather than keep an earlier one.
        /// </summary>
        event EventHandler<AddressChangeEventArgs> AddressesChanged;
    }
}
