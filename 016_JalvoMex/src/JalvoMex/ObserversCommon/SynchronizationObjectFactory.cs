using System;
using System.Collections.Generic;
using JalvoMex.ObserversCommon.SynchronizationRequests;
using RalvoRix;
using RalvoRix.Paths;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksRestore;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;

namespace JalvoMex.ObserversCommon
{
    /// <summary>
    /// Factory class for objects, containing background synchornization channels.
    /// </summary>
    internal class SynchronizationObjectFactory
    {
        private readonly ISynchronizationProcessCrashRecoveryInfoFactory _crashFactory;
        private readonly ICrashRecoveryManager _crashManager;
        private ObserverHelper _observerHelper;
        private readonly ObservedRootCollection<ObservedRoot> _currentGlobalCollection;
        private readonly IUploadTasksStatistics _statistics;
        private readonly ISynchronizationDatabase _localDatabase;
        /// <summary>
        /// Write-only so the helper can be swapped in after construction; requests created
        /// afterwards get the new helper, those created before keep the old one.
        /// </summary>
        public ObserverHelper ObserverHelper
        {
            set { _observerHelper = value; }
        }
        public SynchronizationObjectFactory(ISynchronizationProcessCrashRecoveryInfoFactory crashFactory, ICrashRecoveryManager crashManager, ObserverHelper observerHelper, IUploadTasksStatistics statistics, ISynchronizationDatabase localDatabase, ObservedRootCollection<ObservedRoot> currentGlobalCollection)
        {
            _crashFactory = crashFactory;
            _crashManager = crashManager;
            _observerHelper = observerHelper;
            _currentGlobalCollection = currentGlobalCollection;
            _statistics = statistics;
            _localDatabase = localDatabase;
        }

        // REQUESTS

        /// <summary>
        /// Creates <see cref="ActiveSynchronizationRequest"/> for new observer.
        /// </summary>
        /// <param name="localPath">Path of observation root.</param>
        /// <returns>New ActiveSynchronizationRequest instance</returns>
        public ActiveSynchronizationRequest CreateActiveSynchronizationRequest(CymeVelLocalPath localPath, GuiProviderContext guiCtx)
        {
            // A new active request registers its own recovery info in its constructor, so creating
            // one already writes crash recovery state.
            return new ActiveSynchronizationRequest(localPath, _observerHelper, _crashFactory, _crashManager, _currentGlobalCollection, guiCtx);
        }

        /// <summary>
        /// Reconstruct <see cref="ActiveSynchronizationRequest"/> request for observer from crash recovery info.
        /// </summary>
        /// <param name="recoveryInfo"> Crash recovery info obect </param>
        /// <param name="crashHandle">Crash recovery info handle for request</param>
        public ActiveSynchronizationRequest CreateActiveSynchronizationRequest(IActiveSearchSynchronizationProcessRecoveryInfo recoveryInfo, ICrashRecoveryInfoHandle crashHandle)
        {
            // Recovery goes through the other constructor, which takes the GUI context from the
            // saved info and may rebind to the saved transfer group.
            return new ActiveSynchronizationRequest(recoveryInfo, crashHandle, _observerHelper, _crashFactory,
                                                    _crashManager, _statistics, _currentGlobalCollection, _localDatabase, recoveryInfo.GuiContext);
        }

        /// <summary>
        /// Creates request with fsTree from <see cref="ISynchronizationRequest"/> class.
        /// </summary>
        /// <param name="localPath"> Path of observation root (NOT a path, that generates event !)</param>
        /// <param name="fsTree"> Tree, containing changes in underlying tree. </param>
        /// <param name="synchronizationTime"> Time in file system when changes were discovered </param>
        /// <exception cref="ElementNotFoundException"> Thrown, if path is not found in local database state. </exception>
        public ChangesTreeAdditionalRequest CreateChangesTreeRequest(CymeVelLocalPath localPath, IQuickFSTree fsTree, DateTime synchronizationTime, GuiProviderContext guiCtx)
        {
            // The new request registers recovery info holding the tree and the time, so the
            // changes survive a restart before they are uploaded.
            return new ChangesTreeAdditionalRequest(localPath, fsTree, synchronizationTime, _observerHelper, _localDatabase, _crashManager, _crashFactory, _currentGlobalCollection, guiCtx);
        }
        /// <summary>
        /// Reconstruct <see cref="ChangesTreeAdditionalRequest"/> object after restart from crash recovery information.
        /// </summary>
        /// <param name="recoveryInfo">Object containing crash recovery information</param>
        /// <param name="handle">Handle for corrent crash recovery information</param>
        public ChangesTreeAdditionalRequest CreateChangesTreeRequest(IChangesTreeRecoveryInfo recoveryInfo, ICrashRecoveryInfoHandle handle)
        {
            return new ChangesTreeAdditionalRequest(recoveryInfo, handle, _observerHelper, _localDatabase, _statistics, _crashManager, _crashFactory, _currentGlobalCollection);
        }

        /// <summary>
        /// Creates a request, containing last file change.
        /// </summary>
        /// <param name="localPath"> Path of observation root (NOT a path, that generates event !) </param>
        /// <param name="info"> Crash recovery info containing information about corresponding transfer task.</param>
        /// <param name="handle">Crash recovery info handle </param>
        /// <param name="root"> Observation root </param>
        /// <returns> Create last file synchronization request </returns>
        /// <exception cref="ElementNotFoundException"> Thrown, if local path is not found in local database state. </exception>
        public LastFileSynchronizationRequest CreateLastFileRequest(CymeVelLocalPath localPath, CymeVelVisualRemotePath remotePath, IUploadTransferTaskRecoveryInfo info, ICrashRecoveryInfoHandle handle, CymeVelLocalPath root)
        {
            // The remote path and the root are passed in but not forwarded here, so only the
            // parameters the request constructor takes reach the request.
            return new LastFileSynchronizationRequest(localPath, remotePath, info, handle, _currentGlobalCollection, _crashManager, _crashFactory, _statistics, _localDatabase, _observerHelper);
        }
        /// <summary>
        /// Creates a request, containing information about files from list, that should be synchronized
        /// </summary>
        /// <param name="synchronizationRoot"> Root of the observed tree </param>
        /// <param name="files">List of files, that should be synchronized.</param>
        public UnprotectedSynchronizationRequest CreateUnprotectedRequest(CymeVelLocalPath synchronizationRoot, IList<ISynchronizedElement> files, GuiProviderContext guiCtx)
        {
            // The request never registers recovery info; if the process stops, these files are
            // only picked up again by a later scan.
            return new UnprotectedSynchronizationRequest(synchronizationRoot, files, _observerHelper, _currentGlobalCollection, _crashManager, _crashFactory, guiCtx);
        }


        /// <summary>
        /// Every root shares this factory's database and the helper's current logged user context.
        /// </summary>
        public ObservedRoot CreateObservedRoot(CymeVelLocalPath localPath)
        {
            return new ObservedRoot(_localDatabase, localPath, _observerHelper.LoggedUserContext);
        }
    }
}
