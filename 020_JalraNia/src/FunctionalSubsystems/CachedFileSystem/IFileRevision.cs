/*
 * Pairs an optional file id with an optional revision number; either may be null.
 */
namespace JalraNia.FunctionalSubsystems.CachedFileSystem
{
    public interface IFileRevision
    {
        long? FileId { get; }
        int? Revision { get; }
    }
}
