namespace JalraNia.Configuration
{
    /// <summary>
    /// The numeric values identify each address type. Code that stores or passes them as numbers
    /// depends on them, so keep them fixed.
    /// </summary>
    public enum AddressName
    {
        /// <summary>
        /// RS server - initial point of connection
        /// </summary>
        Rs = 0,
        /// <summary>
        /// WKZ server - service layer
        /// </summary>
        Ws = 1,
        /// <summary>
        /// ENT server - session management layer
        /// </summary>
        Es = 2,
        /// <summary>
        /// This address type has no summary, unlike the three server layers above it.
        /// </summary>
        WWWApi = 3
    }
}
