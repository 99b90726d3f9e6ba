using System;
using System.Collections.Generic;
using System.Linq;
using JalraNia.Configuration;

namespace IBardCore.Communication
{
    /// <summary>
    /// Provides thread-safe addressing for IBard servers
    /// </summary>
    public class ServersAddressing : IServersAddressing
    {
        /// <summary>
        /// Every key in Addresses also has a position in Current; ConfigureAddresses sets both
        /// under the same lock, so the indexing below cannot miss.
        /// </summary>
        protected readonly Dictionary<AddressName, String[]> Addresses = new Dictionary<AddressName, String[]>();
        protected readonly Dictionary<AddressName, Int32> Current = new Dictionary<AddressName, Int32>();
        private readonly Object _syncRoot = new Object();

        #region IAddressesProvider Members

        /// <summary>
        /// Returns the address at the current position
        /// </summary>
        /// <param name="name">Name of the addresses collection</param>
        public string GetCurrentAddress(AddressName name)
        {
            lock (_syncRoot)
            {
                if (!Addresses.ContainsKey(name))
                    throw new InvalidOperationException(JalraNia.Strings.Messages.Core_Com_AdresNotFound);

                if (Addresses[name].Length == 0)
                    throw new InvalidOperationException(JalraNia.Strings.Messages.Core_NoAddressConfigured);

                // Current[name] always lies in [0, Length) because it is reset to 0 on configure
                // and wraps in NextAddress.
                return Addresses[name][Current[name]];
            }
        }

        /// <summary>
        /// Returns the address at the next position
        /// </summary>
        /// <param name="name">Name of the addresses collection</param>
        /// <remarks>
        /// After calling this method subsequent calls to this methods with the same collection parameter will return the same address until a new set of addresses is configured 
        /// </remarks>
        public string NextAddress(AddressName name)
        {
            lock (_syncRoot)
            {
                if (!Addresses.ContainsKey(name))
                    throw new InvalidOperationException(JalraNia.Strings.Messages.Core_Com_AdresNotFound);

                if (Addresses[name].Length == 0)
                    throw new InvalidOperationException(JalraNia.Strings.Messages.Core_NoAddressConfigured);

                // Advances round-robin and wraps: with 3 addresses and position 2, the position
                // becomes 3, equals Length and goes back to 0.
                Current[name]++;

                if (Current[name] == Addresses[name].Length)
                    Current[name] = 0;

                // The nested lock on the same object is re-entrant, so this call cannot deadlock.
                return GetCurrentAddress(name);
            }
        }

        /// <see cref="JalraNia.Configuration.IServersAddressing.ConfigureAddresses"/>
        public virtual void ConfigureAddresses(AddressName name, String[] addresses)
        {
            lock (_syncRoot)
            {
                // no-op if addresses are the same as before
                if (Addresses.ContainsKey(name) && Addresses[name].SequenceEqual(addresses))
                    return;

                // An empty array is accepted and stored; GetCurrentAddress and NextAddress then
                // throw until a non-empty set is configured.
                Addresses[name] = addresses;
                Current[name] = 0;
            }

            // Raised outside the lock so handlers cannot block other callers or re-enter while it
            // is held. It is not raised when the addresses are unchanged.
            RaiseAdressesChangedEvent(name);
        }

        /// <remarks>Not thread safe!</remarks>
        public event EventHandler<AddressChangeEventArgs> AddressesChanged;

        /// <summary>
        /// Raises the <see cref="AddressesChanged"/> event
        /// </summary>
        private void RaiseAdressesChangedEvent(AddressName name)
        {
            if (AddressesChanged != null)
            {
                AddressesChanged(this, new AddressChangeEventArgs(name));
            }
        }
        #endregion
    }
}
