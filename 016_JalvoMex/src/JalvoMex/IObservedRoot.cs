using System;
using JalvoMex.ObserversCommon;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.LocalDBManagement.DataElements;
// ReSharper disable once CheckNamespace [deliberate]

namespace JalvoMex
{
    internal interface IObservedRoot
    {
        /// <summary>
        /// Watchers in WindowsWatcherObserver match roots against this path by equality and
        /// ancestry.
        /// </summary>
        IBardLocalPath LocalPath { get; set; }

        ISynchronizationRoot RootNode { get; }

        IFileFilter FileFilter { get; }

        IElementsCache ElementsCache { get; }

        DateTime LastActiveSearch { get; set; }

        /// <summary>
        /// Set only after the root has been attached to a watcher; roots without it are skipped in
        /// change and error dispatch.
        /// </summary>
        bool AcceptedByWatcher { get; set; }

        object SynchronizationRequestLock { get; }

        /// <summary>
        /// Adds synchronization request to the collection that indicates that the process represented by those objects is suspended and needs to be continued.
        /// </summary>
        /// <param name="request"></param>
        void AddSynchronizationRequest(ISynchronizationRequest request);

        /// <summary>
        /// Removes synchronization request from the collection that indicates that the process represented by those objects is suspended and needs to be continued.
        /// </summary>
        /// <param name="request"></param>
        void RemoveSynchronizationRequest(ISynchronizationRequest request);

        /// <summary>
        /// Updates filters and refreshes element caches
        /// </summary>
        /// <returns>
        /// True - update was successful and can be carried on
        /// False - update failed, so it is advised to finish session
        /// </returns>
        bool Update();

        /// <summary>
        /// Variant of Update where the caller decides whether elements are cached.
        /// </summary>
        bool UpdateWithCache(bool cacheElements);
    }


}
