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
        WWWApi = 3,
        // Names the callers use: RS is the RepreService, WS the web service layer, ES the event
        // (notification) server, whose list (the log-on's sa) also serves the REST API (Spring); the RSync
        // and changes-service lists come with the log-on result.
        RepreService = Rs,
        ServiceAddress = Ws,
        DalnerixServices = Ws,
        NotificationAddress = Es,
        Spring = Es,
        ChangesServiceAddress = 4,
        RSyncAddress = 5,
        RSync = RSyncAddress
    }
}
