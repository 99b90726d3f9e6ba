using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.GUI;
using Utils;

/// <summary>
/// A transfer session whose processing ends with HandleCompletion.
/// </summary>
internal class DownloadTransferSession : TransferSessionBase
{
    public DownloadTransferSession(ILoggedUserContext userContext, ITransferSessionController transferController, bool checkDuplication, IGuiDispatcher guiDispatcher)
        : base(userContext, transferController, checkDuplication, guiDispatcher)
    {
    }

    public DownloadTransferSession(ILoggedUserContext userContext, ITransferSessionController transferController, IGuiDispatcher guiDispatcher)
        : this(userContext, transferController, false, guiDispatcher)
    {
    }

    /// <summary>
    /// Ends the session's processing with the given result.
    /// </summary>
    public virtual void HandleCompletion(SessionResult result)
    {
        ResumeWithReason(result);
    }
}
