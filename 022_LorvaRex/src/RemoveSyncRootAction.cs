/*
 * Asks the remote side to remove a synchronization root given by id and path, then waits for its
 * reply. SynchronizationRootRemoved is raised only if the reply is read and wrapped as a success
 * package without an exception. Handlers are registered through a thread-safe wrapper.
 */
using System;
using RSyncLib;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages;
using RSyncLib.DataPackages.InitTaskPackages.SynchronizationRootPackages;
using Utils;
using JalraNia.RemoteCommunication.Actions.Synchronize;
using LorvaRex.RSync.RemoteActions;

sealed class RemoveSyncRootAction : RSyncRemoteAction, IRemoveSynchronizationRootAction
{
    long rootid;
    string root;
    public RemoveSyncRootAction(ILoggedUserContext luc, long rootid, string root)
        : base(luc)
    {
        this.rootid = rootid;
        this.root = root;
    }
    protected override void ProceedRequestInternal(PackageOrientedStream RSyncStream)
    {
        RSyncStream.SendPackage(new RemoveSynchronizationRootPackage(rootid, root));
        try
        {
            // The wrapped reply is discarded. Any exception from reading or wrapping it, including
            // an error package, propagates and skips the event below.
            new OperationSuccessfulPackage(RSyncStream.ReadPackage());
        }
        catch (RSyncLib.Exceptions.ErrorPackageRecievedException)
        {
            throw;
        }
        OnRootRemoved(new SynchronizationRootRemovedEventArgs(rootid, root));
    }
    /// <summary>
    /// Handlers live in the wrapper, not in a compiler-generated event field.
    /// </summary>
    public event EventHandler<SynchronizationRootRemovedEventArgs> SynchronizationRootRemoved { add { SynchronizationRootRemovedEventWrapper.AddHandler(value); } remove { SynchronizationRootRemovedEventWrapper.RemoveHandler(value); } }
    protected void OnRootRemoved(SynchronizationRootRemovedEventArgs eventData)
    {
        SynchronizationRootRemovedEventWrapper.Raise(this, eventData);
    }
    private ThreadSafeEventWrapper<SynchronizationRootRemovedEventArgs> SynchronizationRootRemovedEventWrapper = new ThreadSafeEventWrapper<SynchronizationRootRemovedEventArgs>();
}
