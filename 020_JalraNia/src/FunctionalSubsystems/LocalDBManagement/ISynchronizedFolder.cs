namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
    /// <summary>
    /// A synchronized folder as the synchronization database holds it.
    /// </summary>
    public interface ISynchronizedFolder : IRemoteFolder, ISynchronizedElement
    {
    }
}
