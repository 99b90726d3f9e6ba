namespace Utils.Chronic
{
    public enum ChronType
    {
        /// <summary>
        /// Underlying values follow order: Connected 0, Disconnected 1, All 2.
        /// </summary>
        Connected,
        Disconnected,
        All,
        // Served once while connected, then dropped by the master.
        Once,
        // Names the servants of 011, 016 and 022 use for the kinds above.
        Daemon = All,
        ShortTerm = All,
        Repetitive = Connected,
        SERVER = Connected,
    }
}
