/*
 * Walks a tree of IQuickFSTree nodes depth-first, calling a visitor delegate on each node and
 * using the flags it returns to decide whether to descend into the node's children and whether to
 * keep visiting siblings. For each node it reads the working-copy info and the cached database
 * record, derives the remote path from the closest sync job, and holds a walker lock on that
 * remote path while the callback and the whole child subtree run. An optional parent callback sees
 * the last child result after the children are visited; otherwise the node's own outcome or a
 * finished child outcome is returned.
 */
using System;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic.GUI;

/// <summary>
/// Recursive walk over local trees.
/// </summary>
internal static class CommonWorkerApi
{
    /// <summary>
    /// Visits the element and, if requested, its children.
    /// </summary>
    /// <typeparam name="T">The generic return type.
    /// </typeparam>
    /// <param name="element">
    /// The element.
    /// </param>
    /// <param name="context">
    /// The synchronization job.
    /// </param>
    /// <param name="localFilePath">
    /// The local file path.
    /// </param>
    /// <param name="remoteFilePath">
    /// The remote file path.
    /// </param>
    /// <param name="somePassedExtra">
    /// The extra passed between synchronization crawler methods.
    /// </param>
    /// <param name="connection">
    /// The local database.
    /// </param>
    /// <param name="eventSink">
    /// The synchronization settings.
    /// </param>
    /// <param name="guiProvider">
    /// Gui object.
    /// </param>
    /// <param name="callback">
    /// The callback.
    /// </param>
    /// <param name="onKnownObject">
    /// The callback called after the children.
    /// </param>
    /// <returns>
    /// The <see cref="Outcome{T}"/>.
    /// </returns>
    internal static Outcome<T> VisitNode<T>(this IQuickFSTree element, SyncJobBase context, CymeVelLocalPath localFilePath, CymeVelVisualRemotePath remoteFilePath, object somePassedExtra, ISourceConnection connection, SyncEventSink eventSink, GuiProviderContext guiProvider, NodeVisitor<T> callback, ParentVisitor<T> onKnownObject)
    {
        using (var trace = eventSink.GetTraceSource().CreateTraceContext(EmbeddedStrings.LookupString(1673064795), Guid.NewGuid(), EmbeddedStrings.LookupString(1673064869), EmbeddedStrings.LookupString(1673064844), new object[] { localFilePath, remoteFilePath, element.QuickAction }))
        {
            JalraNia.FunctionalSubsystems.WorkingCopies.IFSInfo localInfo = null;
            try
            {
                // A failure to read working-copy info is traced and not rethrown, so localInfo
                // stays null, the filter check below is skipped and the callback receives null
                // info.
                localInfo = connection.GetInfo(localFilePath);
            }
            catch (Exception exc)
            {
                trace.TraceException(exc);
            }

            var isAllowed = false;
            if (localInfo != null)
            {
                isAllowed = context.FileFilter.Allow(localFilePath, localInfo);
                trace.TraceVerbose("WC file {0} State: {1}; Modified {2}; PassesFilter {3}", localFilePath, localInfo.Status, localInfo.LastWriteTime, isAllowed);
            }

            ISynchronizedElement localElementAny;
            if (context.ElementsCache.TryGetElementData(localFilePath, out localElementAny))
            {
                trace.TraceVerbose("local element {0} {1} {2} matches {3} lwt {4} state {5} revision {6} hash {7}", localFilePath, remoteFilePath, localElementAny.ModificationDate, localInfo == null ? false : SyncEventSink.LocalMatchesDatabase(localElementAny, localInfo), localElementAny.LastTransferStatus, localElementAny.Status, localElementAny.Revision, localElementAny is JalraNia.FunctionalSubsystems.LocalDBManagement.ISynchronizedFile ? (localElementAny as JalraNia.FunctionalSubsystems.LocalDBManagement.ISynchronizedFile).HashSum : null);
            }
            else
            {
                trace.TraceVerbose("local element {0} DOES NOT exist", localFilePath);
            }

            // When a registered job covers this local path, the remote path passed in by the
            // caller is replaced by one derived from that job's remote root and local root, so
            // each node is re-mapped independently of its parent's remote path.
            var closestJob = eventSink.GetJobs().FindClosestEntry(localFilePath);
            if (closestJob != null)
            {
                remoteFilePath = PathUtils.TransformDescendants(closestJob.SyncRoot().TargetRemotePath, closestJob.LocalPath(), localFilePath);
                trace.TraceVerbose("CHANGEDrel remote: {0}", remoteFilePath);
            }

            if (remoteFilePath == null && element.QuickAction != default(QuickTreeAction))
            {
                throw new Exception("JUST WHILE DEBUGGING");
            }

            IDisposable elementLock = null;
            // A lock is only attempted when a remote path exists; if none is taken or acquired,
            // the callback is told so through its last argument being false, and using on a null
            // reference is legal in C#.
            if (remoteFilePath != null)
            {
                elementLock = eventSink.GetHandlesManager().AcquireSynchronizationWalkerElementLock(remoteFilePath);
                if (elementLock == null)
                {
                    trace.TraceVerbose(EmbeddedStrings.LookupString(1673065226));
                }
            }

            using (elementLock)
            {
                var visitOutcome = callback(context, element, localFilePath, remoteFilePath, localInfo, localElementAny, somePassedExtra, elementLock != null);
                trace.TraceVerbose("calling callback {0}; acc {1}; md {2}", visitOutcome.GetError(), visitOutcome.GetValue(), visitOutcome.IsSuccess());
                // A zero flags value ends the visit with this node's outcome; the children are
                // walked only when the ContinueChildren bit is set, so an outcome carrying only
                // ContinueSiblings returns at the next check without visiting any child.
                if (visitOutcome.GetError() == default(VisitFlags))
                {
                    return visitOutcome;
                }

                if ((visitOutcome.GetError() & VisitFlags.ContinueChildren) != VisitFlags.ContinueChildren)
                {
                    return visitOutcome;
                }
                Outcome<T> childSearchResult = null;
                // Each child's local path, and its remote path when one exists, is extended by the
                // child's Name, and the same extra, connection and callbacks are passed down. The
                // lambda reports to PlainSearch whether the child's flags carry ContinueSiblings.
                // childSearchResult is overwritten per child, so it ends up holding only the last
                // visited child's outcome.
                element.PlainSearch(child =>
                    {
                        childSearchResult = child.VisitNode(context, localFilePath.Combine(child.Name), remoteFilePath != null ? remoteFilePath.Combine(child.Name) : remoteFilePath, somePassedExtra, connection, eventSink, guiProvider, callback, onKnownObject);
                        trace.TraceVerbose("child result {0}; acc {1}; md {2}", childSearchResult.GetError(), childSearchResult.GetValue(), childSearchResult.IsSuccess());
                        return (childSearchResult.GetError() & VisitFlags.ContinueSiblings) == VisitFlags.ContinueSiblings;
                    });
                // Without a parent callback, a child outcome with zero flags takes precedence over
                // this node's own outcome; if no child was visited, childSearchResult is still
                // null and the node's outcome is returned.
                if (onKnownObject == null)
                {
                    if (childSearchResult != null && childSearchResult.GetError() == default(VisitFlags))
                    {
                        return childSearchResult;
                    }

                    return visitOutcome;
                }
                // The parent callback gets the same inputs as the node callback plus the last
                // child's outcome, which is null when no child was visited, and its result becomes
                // this node's result.
                return onKnownObject(context, element, localFilePath, remoteFilePath, localInfo, localElementAny, somePassedExtra, childSearchResult);
            }
        }
    }
}
