/*
 * Sends a change-owner package with a file or folder ID and a new path over the RSync stream. It
 * finishes only when the reply parses as an operation-success package; otherwise the exception
 * goes to the caller.
 */
using System.Net.Sockets;
using LorvaRex.RSync.RemoteActions;
using RSyncLib;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages;
using RSyncLib.Exceptions;
using Utils;

sealed class ChangeFileOwnerAction : RSyncRemoteAction
{
    public ChangeFileOwnerAction(ILoggedUserContext luc, long p_fileOrFolderID, string p_newPath) : base(luc)
    {
        this.p_newPath = p_newPath;
        this.p_fileOrFolderID = p_fileOrFolderID;
    }

    long p_fileOrFolderID;
    string p_newPath;

    protected override void ProceedRequestInternal(PackageOrientedStream p_stream) {
        p_stream.SendPackage(new ChangeFileOwnerPackage(p_fileOrFolderID, p_newPath));
        new OperationSuccessfulPackage(p_stream.ReadPackage());
    }
}
