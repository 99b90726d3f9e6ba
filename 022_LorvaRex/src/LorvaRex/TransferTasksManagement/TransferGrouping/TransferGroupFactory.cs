using System;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.RSync;
using LorvaRex.SourceAccess.Abstract;
using LorvaRex.SourceAccess.WindowsNetworkConnections;
using RSyncLib.DataPackages;
using Utils;
using Utils.Chronic;
using JalraNia.HighLevelLogic.GUI;
using LorvaRex.TransferTasksManagement.History;

namespace LorvaRex.TransferTasksManagement.TransferGrouping {
    /// <summary>
    /// Transfer group bound to interactively uploaded files
    /// </summary>
    internal class FilesTransferGroup : TransferGroup {

        private readonly long _syncFileId;
        private readonly IRSyncConnector _rsyncConnector;
        private readonly IActionsAbstractFactory _factory;

        public long SyncFileId { get { return this._syncFileId; } }

        internal FilesTransferGroup(ILoggedUserContext userContext,
                                    Guid transferGroupId,
                                    TransferTaskManagerStatistics statistics,
                                    string logPath, long syncFileId,
                                    ITransferGroupLog log,
                                    ISourceConnection connection,
                                    IRSyncConnector rsync,
                                    IActionsAbstractFactory actionsFactory,
                                    GuiProviderContext guiCtx)
            : base(userContext, transferGroupId, statistics, logPath, log, connection, guiCtx) {
            this._syncFileId = syncFileId;
            this._rsyncConnector = rsync;
            this._factory = actionsFactory;
        }

        /// <summary>
        /// Reports to the server that the files synchronization act is confirmed. It uses a new
        /// single-action session and then sends OK. Any exception is logged and turned into false,
        /// so callers must check the result rather than catch an exception.
        /// </summary>
        public override bool OnReportSSNActConfirmed() {
            try {
                using (var session = this._rsyncConnector.CreateSingleActionSession()) {
                    session.PerformAction(this._factory.CreateFilesSSNActRemoteAction(this._transferGroupId, this._syncFileId));
                    session.BaseStream.SendOk();
                }
                return true;
            }catch (Exception ex) {
                Logger.WriteException(this._userContext, ex);
                return false;
            }
        }

        /// <summary>
        /// Same pattern as the act report, but it also sends this group's log along with the
        /// fulfillment.
        /// </summary>
        public override bool OnReportSSNFulfillmentConfirmed() {
            try {
                using (var session = this._rsyncConnector.CreateSingleActionSession()) {
                    session.PerformAction(this._factory.CreateFilesSSNFulfillmentRemoteAction(this._transferGroupId, this._syncFileId, this.Log));
                    session.BaseStream.SendOk();
                }
                return true;
            }catch (Exception ex) {
                Logger.WriteException(this._userContext, ex);
                return false;
            }
        }

    }


    /// <summary>
    /// Transfer group bound to database synchronization
    /// </summary>
    internal class DbTransferGroup : TransferGroup {
        private readonly long _dbId;
        private readonly IRSyncConnector _rsyncConnector;
        private readonly IActionsAbstractFactory _factory;

        public long DbId { get { return this._dbId; } }

        public DbTransferGroup(ILoggedUserContext userContext,
                                Guid transferGroupId,
                                TransferTaskManagerStatistics statistics,
                                string logPath,
                                long dbId,
                                ITransferGroupLog log,
                                ISourceConnection connection,
                                IRSyncConnector rsync,
                                IActionsAbstractFactory actionsFactory,
                                GuiProviderContext guiCtx)
            : base(userContext, transferGroupId, statistics, logPath, log, connection, guiCtx) {
            this._rsyncConnector = rsync;
            this._factory = actionsFactory;
            this._dbId = dbId;
        }

        /// <summary>
        /// The same as the files group's report, but keyed by the database id instead of the sync
        /// file id.
        /// </summary>
        public override bool OnReportSSNActConfirmed() {
            try {
                using (var session = this._rsyncConnector.CreateSingleActionSession()) {
                    session.PerformAction(this._factory.CreateDbSSNActRemoteAction(this._transferGroupId, this._dbId));
                    session.BaseStream.SendOk();
                }
                return true;
            }catch (Exception ex) {
                Logger.WriteException(this._userContext, ex);
                return false;
            }
        }

        /// <summary>
        /// Sends the fulfillment together with the group log. Failures are logged and turned into
        /// false, never thrown.
        /// </summary>
        public override bool OnReportSSNFulfillmentConfirmed() {
            try {
                using (var session = this._rsyncConnector.CreateSingleActionSession()) {
                    session.PerformAction(this._factory.CreateDbSSNFulfillmentRemoteAction(this._transferGroupId, this._dbId, this.Log));
                    session.BaseStream.SendOk();
                }
                return true;
            }catch (Exception ex) {
                Logger.WriteException(this._userContext, ex);
                return false;
            }
        }
    }

#if REPEATED_PREPARING_HANDLE
    // An older repeat of the global TransferGroupPreparingHandle (the one with tracing), which
    // TransferGroup constructs; left out so that the class is compiled once.
    internal class TransferGroupPreparingHandle : ITransferGroupPreparingHandle {
        private readonly TransferGroup _group;
        
        public TransferGroupPreparingHandle(TransferGroup group)
        {
            this._group = group;            
        }
        #region ITransferGroupPreparingHandle Members

        /// <summary>
        /// Hands itself back to the owning group; the group is responsible for deciding what the
        /// release means.
        /// </summary>
        public void ReleaseHandle() {
            this._group.ReleasePreparingHandle(this);
        }

        #endregion
    }
#endif
}
