/*
 * Merges the two-way synchronization and upload contracts into one commit action. It adds the
 * current and previous parent revision, new and temporary local paths, and conflict events.
 */
using System;
using JalraNia.RemoteCommunication.Actions.Upload;
using RalvoRix.Paths;

namespace JalraNia.RemoteCommunication.Actions.Synchronize
{
    public interface ICommitAction : IDisposable, IRemoteAction, ITwoWaySynchronizationAction, IUploadRemoteAction
    {
        long ParentRevision { get; }
        long PreviousParentRevision { get; }
        IBardLocalPath NewPath { get; }
        IBardLocalPath TmpPath  { get; }
        event EventHandler Conflicted;
        event EventHandler ConflictResolved;
    }
}
