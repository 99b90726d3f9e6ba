/*
 * Handles a version control command: the context's index selects the operation and its path gives
 * the target. Execute runs DoTheJob through ExecuteSafely. Each known operation calls the matching
 * facade method with a GUI context for the pipe's Sid and answers with a single stream holder of
 * 42, while any other index yields an ErrorItem.
 */
using Utils;

using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

using IBardCore.Communication.Pipes;

internal sealed partial class VersionControlCommandHandler : CommandBase
{
    readonly IUserActionsFacade UserActionsFacade;

    public VersionControlCommandHandler(PipeHeaders aHeaders, IUserActionsFacade aUserActionsFacade, IFileItemData aLoggedUserInformationRetrieverFactory, ILoggedUserContext aLoggedUserContext)
        : base(aHeaders, aLoggedUserInformationRetrieverFactory, aLoggedUserContext)
    {
        UserActionsFacade = aUserActionsFacade;
    }

    public override PidlStreamHolder[] Execute()
    {
        return ExecuteSafely(new ResultProducer(DoTheJob));
    }

    private PidlStreamHolder[] DoTheJob()
    {
        // The raw index is cast to VersionCommand, so an undefined value passes the cast and falls
        // through to the error reply.
        VersionCommand lOperationType = (VersionCommand)GetContext().GetIndex();
        InternalPath lPath = GetContext().GetPath();

        switch (lOperationType)
        {
            case VersionCommand.TurnOnVersionControl:
                {
                    UserActionsFacade.TurnOnVersionControl(lPath, new GuiProviderContext(GetPipeHeaders().Sid));
                    return new PidlStreamHolder[] { new PidlStreamHolder(42) };
                }
            case VersionCommand.TurnOffVersionControl:
                {
                    UserActionsFacade.TurnOffVersionControl(lPath, new GuiProviderContext(GetPipeHeaders().Sid));
                    return new PidlStreamHolder[] { new PidlStreamHolder(42) };
                }
            case VersionCommand.ShowPreviousVersions:
                {
                    UserActionsFacade.ShowPreviousVersions(lPath, new GuiProviderContext(GetPipeHeaders().Sid));
                    return new PidlStreamHolder[] { new PidlStreamHolder(42) };
                }
            case VersionCommand.DeletePreviousVersions:
                {
                    // DeletePreviousVersions maps to DeleteAllPreviousVersions on the facade.
                    UserActionsFacade.DeleteAllPreviousVersions(lPath, new GuiProviderContext(GetPipeHeaders().Sid));
                    return new PidlStreamHolder[] { new PidlStreamHolder(42) };
                }
        }

        // Reached only when no case matched, since every case returns.
        return new PidlStreamHolder[] { new ErrorItem(ResponseCode.UnknownError, "Unknown version control operation") };
    }
}
