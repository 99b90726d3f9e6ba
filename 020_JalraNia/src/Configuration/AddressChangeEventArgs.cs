using System;

namespace JalraNia.Configuration
{
    /// <summary>
    /// Names the address type whose list was changed.
    /// </summary>
    public class AddressChangeEventArgs : EventArgs
    {
        public AddressChangeEventArgs(AddressName addressName)
        {
            AddressName = addressName;
        }

        public AddressName AddressName { get; private set; }
    }
}
