/// <summary>
/// Lists a remote directory's items for the shell. The public entry runs ListItems through
/// CommandBase.ExecuteSafely, and ListItems reads the path and the handle reference from the
/// context, then lists the files.
/// </summary>
internal sealed class EnumerateShellItemsOperation : DirectoryListingProvider {
    public override ei[] __neba084a69daba0f8e6a5e570() {
        return CommandBase.ExecuteSafely(new CommandBase.ResultProducer(ListItems));
    }
    private ei[] ListItems() {
        JalraNia.FunctionalSubsystems.CachedFileSystem.InternalPath path = GetContext().__n5defc1d0b18eec883f453739();
        JalraNia.FunctionalSubsystems.CachedFileSystem.FileSystemHandleReference handleReference = GetContext().GetHandleReference();
        // BuildResponseItems turns the listed PidlData items into the returned array.
        System.Collections.Generic.ICollection<IBardCore.Communication.Shell.PidlData> items = ListFiles(path, handleReference);
        return BuildResponseItems(items);
    }
}
