/*
 * Lists a directory for a pipe request. It reads the internal path and then the handle reference,
 * in that order, and builds the response items inside ExecuteSafely.
 */
using IBardCore.OnlineBackup;

sealed class PidlItemsProvider : DirectoryListingProvider {
    public override PidlStreamHolder[] ProcessRequest() {
        return CommandBase.ExecuteSafely(new CommandBase.ResultProducer(ListItems));
    }
    
    PidlStreamHolder[] ListItems() {
        var path = GetContext().GetInternalPath();
        var handleReference = GetContext().GetHandleReference();
        var items = ListDirectory(path, handleReference);
        return BuildResponseItems(items);
    }
}
