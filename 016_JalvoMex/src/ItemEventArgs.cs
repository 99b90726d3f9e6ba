using System;

internal sealed class ItemEventArgs : EventArgs
{
    private SyncJob item;

    internal ItemEventArgs(SyncJob item)
    {
        SetItem(item);
    }

    internal SyncJob GetItem()
    {
        return item;
    }

    /// <summary>
    /// The constructor calls this setter, so GetItem returns the job the event was raised with.
    /// </summary>
    private void SetItem(SyncJob value)
    {
        item = value;
    }
}
