/// <summary>
/// Why a transfer session's processing ends: None when the user stops the queue, Normal when its
/// work is done, Shutdown when the service stops.
/// </summary>
internal enum SessionResult
{
    None,
    Normal,
    Shutdown
}
