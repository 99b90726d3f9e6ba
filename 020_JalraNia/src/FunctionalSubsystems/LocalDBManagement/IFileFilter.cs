/*
 * Decides inclusion for local paths, given file info, and for database names; Id identifies the
 * filter.
 */
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.WorkingCopies;

namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
    public interface IFileFilter
    {
        bool Allow(IBardLocalPath path, IFSInfo fileInfo);
        bool Allow(string databaseName);
        long Id { get; }
    }
}
