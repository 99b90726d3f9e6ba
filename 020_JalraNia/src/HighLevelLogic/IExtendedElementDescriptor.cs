/*
 * Adds an IsRestorable flag to IElementDescriptor. IUserQueriesFacade.GetElementDescriptor returns
 * this extended type.
 */
using JalraNia.FunctionalSubsystems.CachedFileSystem;

namespace JalraNia.HighLevelLogic
{
    public interface IExtendedElementDescriptor : IElementDescriptor
    {//  dodane tak dla wygody
        bool IsRestorable { get; }
    }
}
