/*
 * Change notifications for the cached file system. Each callback call gets a batch of
 * descriptions, each naming an affected parent path and whether its whole subtree changed.
 */
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using System.Collections.Generic;

namespace JalraNia.HighLevelLogic
{
    public interface ICacheChangeDescription
    {
        InternalPath ParentAffected { get; }
        bool WholeSubtreeAffected { get; }
    }
    public delegate void CacheChangedCallback(ICollection<ICacheChangeDescription> changes);
}
