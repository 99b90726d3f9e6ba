/*
 * A transfer group that reports two remote confirmations, an act and a fulfillment, each over its
 * own short-lived single-action session. Both report methods build an action from the factory with
 * the group id and the stored availableSpace value, perform it, send OK on the session stream, and
 * dispose the session. Any failure is logged and turned into a false result, so callers see
 * success or failure but never an exception.
 */
using System;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.RSync;
using LorvaRex.TransferTasksManagement.TransferGrouping;
using Utils;


internal sealed class SsnTransferGroup : TransferGroup
{
    /// <summary>
    /// Holds the availableSpace constructor argument; it is what GetSsnId returns and what both
    /// remote actions receive.
    /// </summary>
    private readonly long _availableSpace;
    private readonly IRSyncConnector _rsyncConnector;
    private readonly IActionsAbstractFactory _actionsAbstractFactory;

    internal SsnTransferGroup(ILoggedUserContext userContext, Guid transferGroupId, TransferTaskManagerStatistics transferManager, string localPath, long availableSpace,
        ITransferGroupLog transferGroupLog, ISourceConnection sessionWorkingCopy, IRSyncConnector rSyncConnector, 
        IActionsAbstractFactory actionsAbstractFactory, GuiProviderContext guiProviderContext)
        : base(userContext, transferGroupId, transferManager, localPath, transferGroupLog, sessionWorkingCopy, guiProviderContext)
    {
        _availableSpace = availableSpace;
        _rsyncConnector = rSyncConnector;
        _actionsAbstractFactory = actionsAbstractFactory;
    }

    /// <summary>
    /// Returns the availableSpace value passed at construction.
    /// </summary>
    public long GetSsnId()
    {
        return _availableSpace;
    }

    public override bool OnReportSSNActConfirmed()
    {
        try
        {
            // The using block disposes the session after OK is sent, and also when PerformAction
            // or SendOk throws.
            using (var session = _rsyncConnector.CreateSingleActionSession())
            {
                session.PerformAction(_actionsAbstractFactory.CreateFilesSSNActRemoteAction(_transferGroupId, _availableSpace));
                session.BaseStream.SendOk();
            }

            return true;
        }
        catch (Exception ex)
        {
            Logger.WriteException(_userContext, ex);
            return false;
        }
    }

    public override bool OnReportSSNFulfillmentConfirmed()
    {
        try
        {
            using (var session = _rsyncConnector.CreateSingleActionSession())
            {
                // Unlike the act report, the fulfillment action also receives the group's Log.
                session.PerformAction(_actionsAbstractFactory.CreateFilesSSNFulfillmentRemoteAction(_transferGroupId, _availableSpace, Log));
                session.BaseStream.SendOk();
            }

            return true;
        }
        catch (Exception ex)
        {
            Logger.WriteException(_userContext, ex);
            return false;
        }
    }
}
