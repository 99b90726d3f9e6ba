using JalraNia;

namespace IBardCore.Communication.Shell.Messages
{
    /// <summary>
    /// Reply with message ID 115: the synchronization status as a four-byte integer, then 1 when the
    /// item is being processed, else 0.
    /// </summary>
    internal class GetItemStatusResponse : BasicResponse
    {
        public GetItemStatusResponse(IExtendedFileStatus status)
            : base(115)
        {
            InternalData.WriteInt32((int)status.SynchronizationStatus);
            InternalData.WriteByte(status.IsBeingProcessed ? (byte)1 : (byte)0);
        }
    }
}
