/*
 * A synchronized element that also carries a hash sum string.
 */
namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
    public interface ISynchronizedFile : IRemoteElement, ISynchronizedElement
    {
        string HashSum { get; }
    }
}
