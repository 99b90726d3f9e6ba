/// <summary>
/// How a job added to or removed from a SyncJobTree travels along the chain: 'a' (also Removed)
/// goes on to the parent, Moved and None stay at the tree that got it.
/// </summary>
internal enum RootChangeKind
{
    None,
    a,
    Removed = a,
    Moved,
}
