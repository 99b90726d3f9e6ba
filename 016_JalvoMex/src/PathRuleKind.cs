/// <summary>
/// A path rule of SyncPathFilter: Exact matches the path itself, Recursive the paths below it.
/// </summary>
internal enum PathRuleKind
{
    Exact,
    Recursive,
}
