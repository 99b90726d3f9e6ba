/*
 * Asks the server for the hash of the file element with the given id and keeps the reply, so
 * callers read FileHash only after the action has run.
 */
using LorvaRex.RSync.RemoteActions;
using RSyncLib;
using Utils;
using RSyncLib.DataPackages.InitTaskPackages;
using JalraNia.RemoteCommunication.Actions.Synchronize;

sealed class ChecksumRemoteAction : RSyncRemoteAction, IGetFileChecksumAction
{
    private readonly long _fseid;
    private string _fileHash;

    public ChecksumRemoteAction(ILoggedUserContext userContext, long fseid)
        : base(userContext)
    {
        _fseid = fseid;
    }
    
    public string FileHash
    {
        get { return _fileHash; }
    }

    private void SetFileHash(string value)
    {
        _fileHash = value;
    }

    protected override void ProceedRequestInternal(PackageOrientedStream stream)
    {
        stream.SendPackage(new ChecksumPackage(_fseid));
        // The reply is read straight after the request on the same stream; FileHash stays null
        // until this line completes.
        SetFileHash(new RSyncLib.DataPackages.FileHashPackage(stream.ReadPackage()).FileHash);
    }
}
