/*
 * Answers whether a directory has children. It lists the request's path with a temporary
 * file-system handle reference and returns one PresenceItem, true when the list is non-empty;
 * ExecuteSafely turns exceptions into an ErrorItem.
 */
using System.Collections.Generic;
using SCFS = JalraNia.FunctionalSubsystems.CachedFileSystem;

internal sealed class PidlPresenceCommand : DirectoryListingProvider
{
    public override PidlStreamHolder[] Execute()
    {
        return CommandBase.ExecuteSafely(new CommandBase.ResultProducer(HasChildren));
    }

    private PidlStreamHolder[] HasChildren()
    {
        SCFS::InternalPath path = GetContext().GetPath();
        ICollection<IBardCore.Communication.Shell.PidlData> children = ListDirectory(path, SCFS::FileSystemHandleReference.ObtainTemporaryReference());
        return CommandBase.WrapSingle(new PresenceItem(children.Count > 0));
    }
}
