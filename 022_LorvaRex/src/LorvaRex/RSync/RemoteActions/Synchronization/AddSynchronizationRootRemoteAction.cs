/*
 * Sends a single package that registers a synchronization root made of a file id, a sid and a
 * schedule name. After the base class has processed the request on the stream, it raises
 * SynchronizationRootAdded with the file id and sid. Handlers are held in a thread-safe wrapper,
 * so subscribing and raising may happen on different threads.
 */
using System;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.Actions.Synchronize;
using RSyncLib;
using RSyncLib.DataPackages.InitTaskPackages.SynchronizationRootPackages;
using Utils;

// ReSharper disable once CheckNamespace
namespace LorvaRex.RSync.RemoteActions.Synchronization
{
    /// <summary>
    /// Akcja ustawienia katalogu roboczego
    /// </summary>
    internal class AddSynchronizationRootRemoteAction : SendSinglePackageRSyncAction, IAddSynchronizationRootAction
    {
        long _fileId;
        string _sid;
        string _scheduleName;
        public event EventHandler<SynchronizationRootAddedEventArgs> SynchronizationRootAdded
        {
            add { _synchronizationRootAdded.AddHandler(value); }
            remove { _synchronizationRootAdded.RemoveHandler(value); }
        }
        /// <summary>
        /// Stores the handlers behind the event's add/remove accessors and raises them in
        /// OnSynchronizationRootAdded.
        /// </summary>
        ThreadSafeEventWrapper<SynchronizationRootAddedEventArgs> _synchronizationRootAdded = new ThreadSafeEventWrapper<SynchronizationRootAddedEventArgs>();

        public AddSynchronizationRootRemoteAction(ILoggedUserContext context, long fileId, string sid, string scheduleName):
            base(context, new AddSynchronizationRootPackageV2(fileId, sid, scheduleName))
        {
            _fileId = fileId;
            _sid = sid;
            _scheduleName = scheduleName;
        }

        protected override void ProceedRequestInternal(PackageOrientedStream stream)
        {
            // The base call comes first, so the event is raised only when the request was
            // processed without an exception.
            base.ProceedRequestInternal(stream);
            OnSynchronizationRootAdded(new SynchronizationRootAddedEventArgs(_fileId, _sid));
        }

        protected virtual void OnSynchronizationRootAdded(SynchronizationRootAddedEventArgs e)
        {
            _synchronizationRootAdded.Raise(this, e);
        }
    }
}
