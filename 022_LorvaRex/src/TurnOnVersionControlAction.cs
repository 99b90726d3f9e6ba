/*
 * A remote action that asks the peer to turn on version control for one command id. It sends a
 * single request package over the package stream and reads the reply as an operation-successful
 * package. Only after that does it raise VersionControlTurnedOnSuccessfully, carrying the same
 * command id.
 */
using System;
using Utils;
using JalraNia.RemoteCommunication.Actions.VersionControl;
using LorvaRex.RSync.RemoteActions;
using RSyncLib;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages.VersionControlPackages;

internal sealed class TurnOnVersionControlAction : RSyncRemoteAction, ITurnOnVersionControlAction
{
    private readonly long _commandId;

    public TurnOnVersionControlAction(ILoggedUserContext userContext, long commandId)
        :base(userContext)
    {
        _commandId = commandId;
    }

    /// <summary>
    /// If reading the reply or building the package from it throws, the exception propagates and
    /// the success event is not raised.
    /// </summary>
    protected override void ProceedRequestInternal(PackageOrientedStream pos)
    {
        pos.SendPackage(new TurnOnVersionControlPackage(_commandId));
        try
        {
            OperationSuccessfulPackage opSuccsPackege = new OperationSuccessfulPackage(pos.ReadPackage());
            OnVersionControlTurnedOnSuccessfully(new VersionControlTurnedOnSuccessfullyEventArgs(_commandId));
        }
        catch
        {
            throw;
        }
    }
    #region ITurnOnVersionControlAction Members

    /// <summary>
    /// Subscriptions made through the public event are stored in this wrapper, which Raise then
    /// invokes.
    /// </summary>
    private readonly ThreadSafeEventWrapper<VersionControlTurnedOnSuccessfullyEventArgs> _versionControlTurnedOnSuccessfully = new ThreadSafeEventWrapper<VersionControlTurnedOnSuccessfullyEventArgs>();
    public event EventHandler<VersionControlTurnedOnSuccessfullyEventArgs> VersionControlTurnedOnSuccessfully
    {
        add { _versionControlTurnedOnSuccessfully.AddHandler(value); }
        remove { _versionControlTurnedOnSuccessfully.RemoveHandler(value); }
    }

    protected void OnVersionControlTurnedOnSuccessfully(VersionControlTurnedOnSuccessfullyEventArgs e)
    {
        _versionControlTurnedOnSuccessfully.Raise(this, e);
    }

    #endregion
}
