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
    /// No shown code calls this setter, so GetItem returns null unless the item is assigned
    /// elsewhere.
    /// </summary>
    private void SetItem(SyncJob value)
    {
        item = value;
    }
}
