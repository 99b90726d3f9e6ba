/*
 * Returns the remote status of the request's path. The user queries facade looks the status up,
 * and the result is wrapped in one RemoteStatusItem. ExecuteSafely turns exceptions into an
 * ErrorItem.
 */
using SCFS = JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.Configuration;
using JalraNia.RemoteCommunication.Exceptions.CriticalExceptions;

internal sealed class RemoteStatusCommand : UserQueryBase
{
    private ProfileConfiguration profileConfiguration;

    private PidlStreamHolder[] GetRemoteStatus()
    {
        SCFS::InternalPath path = GetContext().GetPath();
        JalraNia.IExtendedFileStatus status = GetUserQueries().GetItemRemoteStatus(path);
        return CommandBase.WrapSingle(new RemoteStatusItem(status));
    }

    public override PidlStreamHolder[] Execute()
    {
        return CommandBase.ExecuteSafely(new CommandBase.ResultProducer(GetRemoteStatus));
    }
}
