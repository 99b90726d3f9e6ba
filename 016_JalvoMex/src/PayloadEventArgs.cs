/*
 * Event arguments that carry one FileTransferTask, set in the constructor and read through
 * GetPayload.
 */
using System;

internal sealed class PayloadEventArgs : EventArgs
{
    private FileTransferTask _payload;

    public PayloadEventArgs(FileTransferTask payload)
    {
        SetPayload(payload);
    }

    public FileTransferTask GetPayload()
    {
        return _payload;
    }

    private void SetPayload(FileTransferTask payload)
    {
        _payload = payload;
    }
}
