/*
 * Observer that accepts every root offered to it and turns explicit requests into active
 * synchronization requests on the roots it holds. EnqueueRequests first queues a request on each
 * held root that covers the path. It then scans the database's failed elements against all known
 * roots and requeues them. Failed folders get their own active request. Failed files tied to the
 * path are gathered into one unprotected request. A version upgrade from 0 or 1 queues an active
 * request for every root element in the database.
 */
using System.Collections.Generic;
using JalvoMex.ObserversCommon;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.ErrorHandling;
using JalraNia.HighLevelLogic.GUI;

namespace JalvoMex
{
    internal class ActiveSearchFSObserver : FSObserver
    {
        private readonly SynchronizationObjectFactory _factory;
        /// <summary>
        /// Holds all roots, not just those this observer holds. Failed elements are matched against
        /// this collection.
        /// </summary>
        private readonly ObservedRootCollection<ObservedRoot> _allRoots;

        public ActiveSearchFSObserver(ISynchronizationDatabase localDatabase,
                                       IErrorHandler errorHandler,
                                       ObserverHelper observerHelper,
                                       SynchronizationObjectFactory globalFactory,
                                       ObservedRootCollection<ObservedRoot> allRoots)
            : base(localDatabase, errorHandler, observerHelper)
        {
            _factory = globalFactory;
            _allRoots = allRoots;
        }

        /// <summary>
        /// This observer does nothing on an immediate synchronization. FSObserver.SynchronizeNow
        /// still passes the call on to Next.
        /// </summary>
        protected override void OnSynchronizeNow(IBardLocalPath localPathToElement, ITransferGroup transferGroup)
        {
        }

        /// <summary>
        /// Returning true means this link takes every root offered to it, unless it already holds
        /// that path.
        /// </summary>
        protected override bool CanObserve(ObservedRoot localPath)
        {
            return true;
        }

        public override void OnVersionChange(int oldVersion)
        {
            // Only upgrades from version 0 or 1 trigger a full rescan. Each root becomes an active
            // request with an interactive GUI context.
            if (oldVersion == 0 || oldVersion == 1)
            {
                foreach (ISynchronizationRoot x in SynchronizationDatabase.GetRootElements())
                {
                    ObserverHelper.OnAddAdditionalRequest(_factory.CreateActiveSynchronizationRequest(x.LocalPath, GuiProviderContext.InteractiveGui));
                }
            }
        }

        public void HandleFailedSynchronizations(ITransferToken token)
        {
        }

        public override void EnqueueRequests(IBardLocalPath localPath, GuiProviderContext guiCtx)
        {
            // Runs under the observed-paths lock. Each AddSynchronizationRequest then takes that
            // root's request lock, in that order. Example: for C:\a\b, roots C:\a and C:\a\b both
            // get a request, but a root C:\a\b\c does not.
            OnAllObservedRoots(observedRoot =>
            {
                if (observedRoot.LocalPath == localPath ||
                    observedRoot.LocalPath.IsAncestorOf(localPath))
                {
                    observedRoot.AddSynchronizationRequest(_factory.CreateActiveSynchronizationRequest(localPath, guiCtx));
                }
            });

            //find all failed element and append them to the request 

            ObservedRoot thisRoot = _allRoots.GetRootForPath(localPath);
            var failedElement = new List<ISynchronizedElement>();
             
            foreach (var x in SynchronizationDatabase.GetAllFailedElements())
            {
                // GetRootForPath returns null when no observed root contains the path, and such
                // elements are skipped.
                ObservedRoot failedRoot = _allRoots.GetRootForPath(x.LocalPath);
                if (failedRoot == null)
                {
                    continue;
                }

                // A failed folder is requeued on its own innermost root whatever path was asked
                // for.
                if (x is ISynchronizedFolder)
                {
                    failedRoot.AddSynchronizationRequest(_factory.CreateActiveSynchronizationRequest(x.LocalPath, guiCtx));
                }
                else if (failedRoot.LocalPath == localPath)
                {
                    failedElement.Add(x);
                }
                else if (x.LocalPath == localPath)
                {
                    failedElement.Add(x);
                }
            }

            // All collected files go into a single unprotected request on the innermost root for
            // localPath. Nothing is added when none were collected.
            if (failedElement.Count > 0)
            {
                thisRoot.AddSynchronizationRequest(
                    _factory.CreateUnprotectedRequest(localPath, failedElement, guiCtx));
            }
        }
    }
}
