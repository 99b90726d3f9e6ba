using RSyncLib;
using RSyncLib.DataPackages;
using Utils;

namespace LorvaRex.RSync.RemoteActions
{
    /// <summary>
    /// A request of one package that the server confirms with an operation-successful package.
    /// </summary>
    public abstract class SendSinglePackageRSyncAction : RSyncRemoteAction
    {
        private readonly DataPackage _package;

        protected SendSinglePackageRSyncAction(ILoggedUserContext userContext, DataPackage package)
            : base(userContext)
        {
            _package = package;
        }

        protected override void ProceedRequestInternal(PackageOrientedStream packageOrientedStream)
        {
            packageOrientedStream.SendPackage(_package);
            new OperationSuccessfulPackage(packageOrientedStream.ReadPackage());
        }
    }
}
