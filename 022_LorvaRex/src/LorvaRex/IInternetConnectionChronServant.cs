namespace LorvaRex
    {
    /// <summary>
    /// interface for Internet connection ckeckers
    /// </summary>
    public interface IInternetConnectionChronServant
        {
        /// <summary>
        /// starts infinite loop until connection is found
        /// </summary>
        bool WaitUntilConnectionIsAlive();
        }
    }
