/*
 * Event data that exposes a download recovery record through a privately set property.
 */
namespace LorvaRex.TransferTasksResore
{
    public partial class DownloadTaskRecoveryInfoInitializedEventArgs : System.EventArgs
    {
        public DownloadTransferTaskRecoveryInfo RecoveryInfo { get; private set; }
    }
}
