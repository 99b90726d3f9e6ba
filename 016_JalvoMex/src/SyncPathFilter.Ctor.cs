using System.Collections.Generic;

internal sealed partial class SyncPathFilter
{
    /// <summary>
    /// Whether a root given to the filter exists as a folder (its descendants are searched) or not
    /// (only the path itself is matched).
    /// </summary>
    internal enum USNVolumeRootStatus
    {
        NotPresentForSure,
        PresentAndNTFSIfPresented,
    }

    /// <summary>
    /// The arguments follow the reader's filter: the searched roots (volume-relative), the excluded
    /// name endings, the journal reasons to read, the most records to read, and the USN range.
    /// Null for a criterion means it is not applied.
    /// </summary>
    public SyncPathFilter(Dictionary<string, USNVolumeRootStatus> roots, HashSet<string> excludedNames, ExtendedFlags? reasons,
        long? maxAmount, long? startFrom, long? stopAt)
    {
        Dictionary<string, PathRuleKind> rules = null;
        if (roots != null)
        {
            rules = new Dictionary<string, PathRuleKind>();
            foreach (KeyValuePair<string, USNVolumeRootStatus> root in roots)
                rules.Add(root.Key, root.Value == USNVolumeRootStatus.PresentAndNTFSIfPresented ? PathRuleKind.Recursive : PathRuleKind.Exact);
        }

        SetPathRules(rules);
        SetExcludedNames(excludedNames);
        SetLastSyncState(reasons);
        SetLastAttemptTicks(maxAmount);
        SetLastSuccessTicks(startFrom);
        SetNextRetryTicks(stopAt);
    }
}
