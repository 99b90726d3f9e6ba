using System;
using System.Threading.Tasks;
using CymeVel.SQLServerDatabaseBackup;
using CymeVel.SQLServerDatabaseBackup.Remote;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using LorvaRex;

sealed class DatabaseBackupTransferTaskFactory : IDatabaseBackupTransferTasksFactory
{
    private readonly InternetConnectionChronServant _internetConnectionChronServant;
    private readonly SQLServerBackupFeature _sqlServerBackupFeature;
    private readonly IUserQueriesFacade _userQueriesFacade;
    private readonly ISynchronizationDatabase _synchronizationDatabaseFacade;
    private readonly IDBBackupRemoteActionsFactory _dbBackupRemoteActionsFactory;
    private readonly IActionsAbstractFactory _actionsAbstractFactory;
    private readonly ISynchronizationDatabaseHandlesManager _synchronizationDatabaseHandlesManager;
    private readonly IGuiDispatcher _guiDispatcher;
    private readonly IUploadTasksStatistics _uploadTasksStatistics;
    private readonly Utils.ILoggedUserContext _loggedUserContext;

    public DatabaseBackupTransferTaskFactory(
            InternetConnectionChronServant internetConnectionChronServant
                , IUserQueriesFacade userQueriesFacade
                , ISynchronizationDatabase synchronizationDatabaseFacade
                , IDBBackupRemoteActionsFactory dbBackupRemoteActionsFactory
                , IActionsAbstractFactory actionAbstractFactory
                , ISynchronizationDatabaseHandlesManager synchronizationDatabaseHandlesManager
                , IGuiDispatcher guiDispatcher
                , SQLServerBackupFeature sqlServerBackupFeature
                , IUploadTasksStatistics uploadTasksStatistics
                , Utils.ILoggedUserContext loggedUserContext)
    {
        if (internetConnectionChronServant == null)
            throw new ArgumentNullException("internetConnectionChronServant");
        if (userQueriesFacade == null)
            throw new ArgumentNullException("userQueriesFacade");
        if (synchronizationDatabaseFacade == null)
            throw new ArgumentNullException("synchronizationDatabaseFacade");
        if (dbBackupRemoteActionsFactory == null)
            throw new ArgumentNullException("dbBackupRemoteActionsFactory");
        if (synchronizationDatabaseHandlesManager == null)
            throw new ArgumentNullException("synchronizationDatabaseHandlesManager");
        if (guiDispatcher == null)
            throw new ArgumentNullException("guiDispatcher");

        this._internetConnectionChronServant = internetConnectionChronServant;
        this._userQueriesFacade = userQueriesFacade;
        this._synchronizationDatabaseFacade = synchronizationDatabaseFacade;
        this._dbBackupRemoteActionsFactory = dbBackupRemoteActionsFactory;
        this._actionsAbstractFactory = actionAbstractFactory;
        this._synchronizationDatabaseHandlesManager = synchronizationDatabaseHandlesManager;
        this._guiDispatcher = guiDispatcher;
        this._sqlServerBackupFeature = sqlServerBackupFeature;
        this._uploadTasksStatistics = uploadTasksStatistics;
        this._loggedUserContext = loggedUserContext;
    }

    public IDatabaseBackupUploadTransferTask CreateUploadDatabaseBackupTask(
        CymeVelLocalPath localPath,
        IFSInfo workingCopy,
        CymeVelVisualRemotePath remoteFolder,
        IUploadOverwriteDecisionProvider overwriteDecisionProvider,
        ISQLServerBackupFeature backupFeature,
        RemoteFileDescription remoteFileDescription,
        ITransferToken transferToken,
        string remoteHash,
        IDatabaseBackupTask dbBackupTask,
        BackupInformationData backupInformationData,
        ITransferGroup transferGroup)
    {
        // Throws InvalidOperationException when the task has no server-side backup info id,
        // because the nullable value is read directly.
        return CreateUploadDatabaseBackupTask(localPath
            , workingCopy
            , remoteFolder
            , overwriteDecisionProvider
            , backupFeature
            , remoteFileDescription
            , transferToken
            , remoteHash
            , dbBackupTask.BackupInfoIdOnServer.Value
            , backupInformationData.BackupComment
            , backupInformationData.Type
            , transferGroup);
    }

    /// <summary>
    /// The task is always created with TransferAction.Update, whatever the overwrite decision
    /// provider later decides.
    /// </summary>
    public IDatabaseBackupUploadTransferTask CreateUploadDatabaseBackupTask(
        CymeVelLocalPath localPath,
        IFSInfo workingCopy,
        CymeVelVisualRemotePath remoteFolder,
        IUploadOverwriteDecisionProvider overwriteDecisionProvider,
        ISQLServerBackupFeature backupFeature,
        RemoteFileDescription remoteFileDescription,
        ITransferToken transferToken,
        string remoteHash,
        long dbBackupInfoIdOnServer,
        string dbBackupComment,
        DBBackupType dbBackupType,
        ITransferGroup transferGroup)
    {
        var retVal = new DatabaseBackupUploadTransferTask(workingCopy
                                                            , remoteFolder
                                                            , TransferAction.Update
                                                            , overwriteDecisionProvider
                                                            , this._internetConnectionChronServant
                                                            , this._userQueriesFacade
                                                            , this._synchronizationDatabaseFacade
                                                            , this._guiDispatcher
                                                            , this._synchronizationDatabaseHandlesManager
                                                            , transferToken
                                                            , remoteFileDescription
                                                            , this._dbBackupRemoteActionsFactory
                                                            , this._actionsAbstractFactory
                                                            , this._sqlServerBackupFeature
                                                            , remoteHash
                                                            , dbBackupInfoIdOnServer
                                                            , dbBackupComment
                                                            , dbBackupType
                                                            , transferGroup
                                                            , this._uploadTasksStatistics
                                                            , this._loggedUserContext);
        // The task joins the group before the handler is attached, so it is tracked even if it
        // never raises Updated.
        transferGroup.AddTransferTask(retVal);
        // The handler captures retVal and transferGroup, so the group keeps the task until a
        // terminal status arrives. Updates with any other status leave it in place.
        retVal.Updated += delegate(object sender, TransferTaskUpdatedEventArgs e)
        {
            // Both successful and unsuccessful completion count as terminal. A task that ends
            // unsuccessfully is still dropped from the group.
            if (e.Task.Status == TransferStatus.Completed || e.Task.Status == TransferStatus.CompletedUnsuccessfully)
            {
                transferGroup.DeleteTransferTask(retVal.Id);
            }
        };

        return retVal;
    }
}
