using System;
using RalvoRix;
using RalvoRix.Paths;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;

namespace JalvoMex.ObserversCommon.SynchronizationRequests
{
    /// <summary>
    /// Represents request of background synchronization, that must be hold by transfer group object.
    /// Request can be binded to, unbinded from, and protected by crash recovery manager.
    /// </summary>
    internal abstract class BaseSynchronizationRequest<TRecoveryType> : ISynchronizationRequest, IDisposable
        where TRecoveryType : class, ICrashRecoveryInfo
    {
        /// <summary>
        /// Null after the unprotected path until ProtectRequest runs, and always null for requests
        /// whose CreateRequestRecoveryInfo returns null.
        /// </summary>
        protected TRecoveryType _crashRecoveryInfo;

        /// <summary>
        /// Current protection handle. Actual if request is protected.
        /// </summary>
        private ICrashRecoveryInfoHandle _recoveryHandle;

        
        /// <summary>
        /// Manages protection of current request.
        /// </summary>
        private readonly ICrashRecoveryManager _crashManager;

        /// <summary>
        /// Represents a group, binded to this request by synchronization. Actual if request is binded, null if not.
        /// </summary>
        private ITransferGroup _boundedGroup;

        /// <summary>
        /// Factory for crash info handles.
        /// </summary>
        protected ISynchronizationProcessCrashRecoveryInfoFactory _crashFactory;

        /// <summary>
        /// Current state of the request
        /// </summary>
        private SynchronizationRequestState _state;
        /// <summary>
        /// Current state of the request
        /// </summary>
        public SynchronizationRequestState State
        {
            get { return _state; }
            // Setting Completed never stores Completed: the request releases its recovery handle
            // and preparing handle and is left Disposed.
            protected set 
            {
                if (value == SynchronizationRequestState.Completed)
                {
                    Dispose();
                    _state = SynchronizationRequestState.Disposed;
                }
                else
                    _state = value;
            }
        }

        /// <summary>
        /// Handle for <see cref="PreparingPendingSynchronizationRequest{T}"/>. Actual only when prepareing is pending.
        /// </summary>
        protected ITransferGroupPreparingHandle _preparingHandle;

        /// <summary>
        /// Background synchroniztaion method performance measurer.
        /// </summary>
        public int LastSatisfactionApproachTime { get; set; }

        /// <summary>
        /// <see cref="ObservedRoot"/> collection of current observer.
        /// </summary>
        protected ObservedRootCollection<ObservedRoot> _currentGlobalCollection;

        protected abstract TRecoveryType CreateRequestRecoveryInfo();


        /// <summary>
        /// Fixed for the request's life; on recovery it is read from the saved info, not passed in.
        /// </summary>
        private readonly CymeVelLocalPath _localPath;

        /// <summary>
        /// Creates group synchronization request. Must not be protected.
        /// </summary>
        private BaseSynchronizationRequest(ObservedRootCollection<ObservedRoot> currentGlobalCollection, ICrashRecoveryManager crashManager, ISynchronizationProcessCrashRecoveryInfoFactory crashFactory, GuiProviderContext guiCtx)
        {
            // Shared checks for both public constructors; it does not touch state, path or
            // protection, which each caller sets itself.
            if (crashManager == null)
                throw new ArgumentNullException("crashManager");
            if (crashFactory == null)
                throw new ArgumentNullException("crashFactory");
            if (currentGlobalCollection == null)
                throw new ArgumentNullException("currentGlobalCollection");

            _crashManager = crashManager;
            _crashFactory = crashFactory;
            _currentGlobalCollection = currentGlobalCollection;
            _guiCtx = guiCtx;
        }

        /// <summary>
        /// Creates group synchronization request.
        /// </summary>
        protected BaseSynchronizationRequest(CymeVelLocalPath localPath, ObservedRootCollection<ObservedRoot> currentGlobalCollection, ICrashRecoveryManager crashManager, ISynchronizationProcessCrashRecoveryInfoFactory crashFactory, GuiProviderContext guiCtx)
            : this(currentGlobalCollection, crashManager, crashFactory, guiCtx)
        {
            _state = SynchronizationRequestState.Unbinded;
            _localPath = localPath;
        }



        /// <summary>
        /// Creates newly unstopped synchronization request
        /// </summary>
        protected BaseSynchronizationRequest(ObservedRootCollection<ObservedRoot> currentGlobalCollection, TRecoveryType crashInfo, ICrashRecoveryInfoHandle crashHandle,
                                         ICrashRecoveryManager crashManager, ISynchronizationProcessCrashRecoveryInfoFactory crashFactory, IUploadTasksStatistics statistics, GuiProviderContext guiCtx)
            : this(currentGlobalCollection, crashManager, crashFactory, guiCtx)
        {
            if (crashInfo == null)
                throw new ArgumentNullException("crashInfo");
            if (crashHandle == null)
                throw new ArgumentNullException("crashHandle");

            _crashRecoveryInfo = crashInfo;
            _recoveryHandle = crashHandle;
            
            Guid transferGroupId;

            // The path and group id come from the saved info; an empty id means the request was
            // unbound when saved.
            ObserverHelper.GetFromRecoveryInfo(_crashRecoveryInfo, out _localPath, out transferGroupId);
            
            // path could not exist if files are successfully transferred before shutdown, but file tree is not released OR
            // root is deleted after last started
            if (_currentGlobalCollection.GetRootForPath(LocalPath).Update())
            {
                try
                {
                    // A root with a database id gets a files group for that root; one without gets
                    // a plain group with the same saved id, so the group identity survives the
                    // restart.
                    long? rootId = _currentGlobalCollection.GetRootForPath(LocalPath).RootNode.DatabaseID;

                    if (transferGroupId != Guid.Empty)
                    {
                        if (rootId.HasValue)
                        {
                            _boundedGroup = statistics.CreateFilesTransferGroup(transferGroupId, rootId.Value, null, guiCtx);
                        }
                        else
                        {
                            _boundedGroup = statistics.CreateTransferGroup(transferGroupId, null, guiCtx);
                        }
                        _preparingHandle = _boundedGroup.CreatePreparingHandle();
                        // When the group becomes obsolete, a finished request disposes itself and
                        // unhooks; otherwise it unbinds and saves itself again as unbound, to wait
                        // for another group.
                        _groupObsoletedAction = (t,_) =>
                        {
                            if (CheckCompletion())
                            {
                                State = SynchronizationRequestState.Completed;
                                _boundedGroup.GroupObsoleted -= _groupObsoletedAction;
                            }
                            else Unbind();
                        };
                        _boundedGroup.GroupObsoleted += _groupObsoletedAction;
                        _state = SynchronizationRequestState.BindedNewlyRecovered;
                    }
                    else
                        _state = SynchronizationRequestState.Unbinded;

                }
                catch (ElementNotFoundException)
                {
                    // A root missing from the database keeps the request unbound rather than
                    // failing recovery.
                    _state = SynchronizationRequestState.Unbinded;
                }

            }
        }

        



        /// <summary>
        /// Binds this request to transfer group. May throw if already binded or disposed.
        /// Transfer group have to be prepared first.
        /// </summary>
        public void Bind(ITransferGroup transferGroup, ITransferGroupPreparingHandle preparingHandle)
        {
            // Bind does not change State; the caller or TrySatisfyRequest moves it on.
            if (_boundedGroup != null)
                throw new InvalidOperationException("Group is already bounded.");
            _boundedGroup = transferGroup;
            _preparingHandle = preparingHandle;
            _groupObsoletedAction = (_, __) =>
            {
                if (CheckCompletion())
                {
                    State = SynchronizationRequestState.Completed;
                    _boundedGroup.GroupObsoleted -= _groupObsoletedAction;
                }
                else Unbind();
            };
            _boundedGroup.GroupObsoleted += _groupObsoletedAction;
            // Rewrites the recovery info so that it now holds this group's id, which lets a
            // restart rebind to the same group.
            ReprotectRequest();
        }

        /// <summary>
        /// Unbinds this request from its transfer group. Throws if not binded.
        /// </summary>
        public void Unbind()
        {
            if (_boundedGroup == null)
                throw new InvalidOperationException("Request is unbounded");
            // The handler is detached before the group is dropped, so a later GroupObsoleted from
            // the old group cannot reach this request.
            _boundedGroup.GroupObsoleted -= _groupObsoletedAction;
            _boundedGroup = null;
            _state = SynchronizationRequestState.Unbinded;
            ReleasePreparingHandle();
            ReprotectRequest();
        }

        protected virtual void ProtectRequest()
        {
             _crashRecoveryInfo = CreateRequestRecoveryInfo();
            _recoveryHandle = _crashManager.Register(_crashRecoveryInfo);
        }

        /// <summary>
        /// The new info is registered before the old one is removed, so at every moment at least
        /// one copy is saved; on a crash in between, both exist.
        /// </summary>
        protected virtual void ReprotectRequest()
        {
            TRecoveryType newInfo = CreateRequestRecoveryInfo();
            ICrashRecoveryInfoHandle newHandle = _crashManager.Register(newInfo);
            ICrashRecoveryInfoHandle oldHandle = _recoveryHandle;

            _recoveryHandle = newHandle;
            _crashRecoveryInfo = newInfo;
            oldHandle.Remove();
        }

        /// <summary>
        /// Releases handles.
        /// </summary>
        protected void ReleasePreparingHandle()
        {
            if (_preparingHandle != null)
            {
                _preparingHandle.ReleaseHandle();
                _preparingHandle = null;
            }
        }

        /// <summary>
        /// Releases associeated resources
        /// </summary>
        public void Dispose()
        {
            // Safe to call more than once only as far as Remove on the handle is; the handle field
            // is not cleared.
            if (_recoveryHandle != null)
                _recoveryHandle.Remove();
            ReleasePreparingHandle();
        }
        /// <summary>
        /// Path of observer root. Not a path, that generates event!
        /// This path is used to find files in local database state.
        /// It is also used to get corresponding <see cref="ObservedRoot"/> object.
        /// </summary>
        public CymeVelLocalPath LocalPath
        {
            get { return _localPath; }
        }
        
        /// <summary>
        /// Group to bind this request to. Actual only in binded state.
        /// </summary>
        public ITransferGroup BoundedGroup
        {
            get { return _boundedGroup; }
            protected set { _boundedGroup = value; }
        }

        
       /// <summary>
       /// Check is "other" request can be removed, bacause it is direct ancestor of current one
       /// </summary>
       public virtual bool IsRedundantTo(ISynchronizationRequest request)
        {
            return false;
        }

        public abstract AfterSatisfactionTrying TrySatisfyRequest(ITransferToken token);

        /// <summary>
        /// Checks if request is still valid
        /// </summary>
       public virtual bool CheckCompletion()
        {
            return true;
        }

        private EventHandler<EventArgs> _groupObsoletedAction;

        private readonly GuiProviderContext _guiCtx;
        protected GuiProviderContext GuiCtx
        {
            get { return _guiCtx; }
        }
    }
}
