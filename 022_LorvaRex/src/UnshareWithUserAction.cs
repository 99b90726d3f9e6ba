/*
 * Asks the server to stop sharing a file with a user: it sends an unshare package, reads the
 * reply, then raises FileUnsharedWithUser with the same file id and login. An error package from
 * the server propagates as ErrorPackageRecievedException, so the event is raised only after a
 * successful reply.
 */
using System;
using LorvaRex;
using LorvaRex.RSync.RemoteActions;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages;
using RSyncLib;
using RSyncLib.Exceptions;
using JalraNia.RemoteCommunication.Actions.Share;
using JalraNia.RemoteCommunication.Actions;
using Utils;

internal sealed class UnshareWithUserAction : RSyncRemoteAction, IUnshareWithUserAction
{
    private long server_file_id;
    private string user_login;

    public event EventHandler<FileUnsharedWithUserEventArgs> FileUnsharedWithUser { add { eUnsharedEvent.AddHandler(value); } remove { eUnsharedEvent.RemoveHandler(value); } }
    /// <summary>
    /// The public event's add and remove accessors go through this wrapper.
    /// </summary>
    private ThreadSafeEventWrapper<FileUnsharedWithUserEventArgs> eUnsharedEvent = new ThreadSafeEventWrapper<FileUnsharedWithUserEventArgs>();

    public UnshareWithUserAction(ILoggedUserContext loggedUserContext, long server_file_id, string user_login) : base(loggedUserContext)
    {
        this.server_file_id = server_file_id;
        this.user_login = user_login;
    }

    protected override void ProceedRequestInternal(PackageOrientedStream stream)
    {
        stream.SendPackage(new UnshareFileWithUserPackage(server_file_id, user_login));

        try
        {
            // The reply has to be read before the event is raised; wrapping it in
            // OperationSuccessfulPackage is its only use, and the object is discarded.
            new OperationSuccessfulPackage(stream.ReadPackage());
        }
        catch (ErrorPackageRecievedException)
        {
            throw;
        }

        // Reached only when reading and wrapping the reply did not throw.
        OnFileUnsharedWithUser(new FileUnsharedWithUserEventArgs(server_file_id, user_login));
    }

    protected void OnFileUnsharedWithUser(FileUnsharedWithUserEventArgs e)
    {
        eUnsharedEvent.Raise(this, e);
    }
}
