/*
 * Decides whether a change-journal record refers to a path that should be synchronized. When path
 * rules exist, they act as an allow list: a path passes if it equals an Exact rule or lies below a
 * Recursive rule. Excluded names then reject records whose file name ends with any of them. A null
 * rule set or a null exclusion set turns that check off. IsPathSynchronizable does not read the
 * sync-state or tick fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PathResolutionException = JalvoMex.PassiveObservers.UsnReader.UnableToDetermineFilePathException;

internal sealed partial class SyncPathFilter
{
    private Dictionary<string, PathRuleKind> _pathRules;
    private HashSet<string> _excludedNames;
    private ExtendedFlags? _lastSyncState;
    private long? _lastAttemptTicks;
    private long? _lastSuccessTicks;
    private long? _nextRetryTicks;

    public Dictionary<string, PathRuleKind> GetPathRules()
    {
        return _pathRules;
    }

    private void SetPathRules(Dictionary<string, PathRuleKind> pathRules)
    {
        _pathRules = pathRules;
    }

    public HashSet<string> GetExcludedNames()
    {
        return _excludedNames;
    }

    private void SetExcludedNames(HashSet<string> excludedNames)
    {
        _excludedNames = excludedNames;
    }

    public ExtendedFlags? GetLastSyncState()
    {
        return _lastSyncState;
    }

    private void SetLastSyncState(ExtendedFlags? lastSyncState)
    {
        _lastSyncState = lastSyncState;
    }

    public long? GetLastAttemptTicks()
    {
        return _lastAttemptTicks;
    }

    private void SetLastAttemptTicks(long? lastAttemptTicks)
    {
        _lastAttemptTicks = lastAttemptTicks;
    }

    public long? GetLastSuccessTicks()
    {
        return _lastSuccessTicks;
    }

    private void SetLastSuccessTicks(long? lastSuccessTicks)
    {
        _lastSuccessTicks = lastSuccessTicks;
    }

    public long? GetNextRetryTicks()
    {
        return _nextRetryTicks;
    }

    private void SetNextRetryTicks(long? nextRetryTicks)
    {
        _nextRetryTicks = nextRetryTicks;
    }

    public bool IsPathSynchronizable(UsnRecord record)
    {
        string path = null;
        try
        {
            path = record.GetUnrootedPath();
            bool allowed = true;

            if (GetPathRules() != null)
            {
                // When rules are configured, a record without a resolvable path is rejected.
                if (path == null)
                    return false;

                // Once rules exist, a path is denied unless some rule below allows it.
                allowed = false;
                foreach (string rule in GetPathRules().Keys)
                {
                    // Recursive rules match only strict descendants. For rule a\b, path a\b\c
                    // passes, while a\b itself and a\bc are skipped by the check below. The rule
                    // text carries no trailing separator.
                    if (GetPathRules()[rule] == PathRuleKind.Recursive && path.StartsWith(rule))
                    {
                        if (rule.Length == path.Length || path[rule.Length] != Path.DirectorySeparatorChar)
                            continue;

                        allowed = true;
                        break;
                    }

                    // Exact rules require the whole path to be equal. string.Equals is ordinal and
                    // case-sensitive here.
                    if (GetPathRules()[rule] == PathRuleKind.Exact && path.Equals(rule))
                    {
                        allowed = true;
                        break;
                    }
                }
            }

            if (!allowed)
                return false;

            // The check is a suffix match on the file name, not on the path. An excluded name .tmp
            // rejects report.tmp. It runs only when a path was resolved.
            if (GetExcludedNames() != null && path != null)
            {
                foreach (string excludedName in GetExcludedNames())
                {
                    if (record.GetFileName().EndsWith(excludedName))
                        return false;
                }
            }
        }
        catch (PathResolutionException)
        {
            // If resolving the path throws, the record passes only when neither rules nor
            // exclusions are configured.
            if (GetPathRules() != null || GetExcludedNames() != null)
                return false;
        }

        return true;
    }
}
