namespace Utils.Chronic
{
    public enum ChronType
    {
        /// <summary>
        /// Underlying values follow order: Connected 0, Disconnected 1, All 2.
        /// </summary>
        Connected,
        Disconnected,
        All
    }
}
