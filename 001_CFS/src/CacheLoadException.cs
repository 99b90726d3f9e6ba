/// <summary>
/// A folder's load was abandoned because the folder was marked obsolete meanwhile (the reworked
/// name of RefreshAbortedException).
/// </summary>
internal sealed class CacheLoadException : CFS.Exceptions.RefreshAbortedException
{
}
