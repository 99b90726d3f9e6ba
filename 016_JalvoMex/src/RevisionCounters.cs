/// <summary>
/// Holds a pair of revision bounds, settable only within the assembly.
/// </summary>
internal sealed class RevisionCounters
{
    public long LowerBound { get; internal set; }

    public long UpperBound { get; internal set; }
}
