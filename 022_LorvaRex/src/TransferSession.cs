/*
 * A download session that also reports pausability. Stop raises the state-changed event with a
 * true flag, and completion raises it with false, each before the base behaviour runs. Handlers
 * attach and detach through explicit methods backed by a thread-safe event wrapper.
 */
using System;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.GUI;
using Utils;

internal sealed class TransferSession : DownloadTransferSession
{
    public TransferSession(ILoggedUserContext userContext, ITransferSessionController transferController, 
        bool isPauseTask, IGuiDispatcher guiDispatcher) 
        : base(userContext, transferController, isPauseTask, guiDispatcher)
    {
    }

    /// <summary>
    /// The flag is raised before base.Stop, so handlers learn of it before stopping begins.
    /// </summary>
    public override void Stop()
    {
        RaiseStateChanged(new ReportFlagEventArgs(true));
        base.Stop();
    }

    /// <summary>
    /// Handlers are told the session is no longer pausable before base completion handling runs.
    /// </summary>
    public override void HandleCompletion(SessionResult eventArgs)
    {
        RaiseStateChanged(new ReportFlagEventArgs(false));

        base.HandleCompletion(eventArgs);
    }

    #region Events

    /// <summary>
    /// Despite its name, this wrapper stores every handler of the state-changed event.
    /// </summary>
    private readonly ThreadSafeEventWrapper<ReportFlagEventArgs> _isPausableChanged = new ThreadSafeEventWrapper<ReportFlagEventArgs>();
    public void AddStateChangedHandler(EventHandler<ReportFlagEventArgs> eventHandler)
    {
        _isPausableChanged.AddHandler(eventHandler);
    }
    public void RemoveStateChangedHandler(EventHandler<ReportFlagEventArgs> eventHandler)
    {
        _isPausableChanged.RemoveHandler(eventHandler);
    }
    protected void RaiseStateChanged(ReportFlagEventArgs pauseOrResume)
    {
        _isPausableChanged.Raise(this, pauseOrResume);
    }
    #endregion
}
