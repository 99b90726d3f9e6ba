/*
 * Opens either the properties or the permissions window for the item's path, chosen by the context
 * cookie, through the user actions facade with the caller's session id.
 */
using IBardCore.Communication.Pipes;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using Utils;

internal sealed class FilePropertiesAction : CommandBase
{
    private IUserActionsFacade userActions;

    public FilePropertiesAction(PipeHeaders headers, IUserActionsFacade actionsFacade, IFileItemData itemData, ILoggedUserContext userContext) : base(headers, itemData, userContext) { userActions = actionsFacade; }

    public override PidlStreamHolder[] Execute() { InternalPath path = GetContext().GetPath();

        // The cookie is read as a FileActionKind; any value other than Properties or Permissions
        // shows nothing.
        FileActionKind tab = (FileActionKind) GetContext().GetCookie();

        if (tab == FileActionKind.Properties) userActions.ShowFileProperties(path, new GuiProviderContext(GetPipeHeaders().Sid));
        else if (tab == FileActionKind.Permissions) userActions.ShowPermissions(path, new GuiProviderContext(GetPipeHeaders().Sid));

        // Returns null rather than an array, so callers must accept a null result.
        return null;
    }
}
