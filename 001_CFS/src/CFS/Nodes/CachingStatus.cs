using System;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

namespace CFS.Nodes
{
    /// <summary>
    /// Caching status of a node
    /// </summary>
    public enum CachingStatus
    {
        Valid,
        Obsolete,
        NotObsolete
    }
}
