/*
 * Turns event-driven transfer and connection notifications into wait handles that callers can
 * block on. It also holds a plain file-version record and a dispatcher that hands out one shared
 * GUI provider. Each listener owns a manual-reset event that starts unsignalled and is set when
 * its condition is seen; nothing here resets it, so it stays signalled for every later wait. The
 * two IDisposable listeners subscribe in their constructors and unsubscribe in Dispose, so they
 * must be disposed to detach from their source.
 */
using System;
using System.Threading;
using galraRix.Api;
using JalraNia.Configuration;
using ElriDor.GuiCommunication;

namespace ElriDor.API
{
    internal class TransferTaskListener : IDisposable
    {
        private readonly JalraNia.FunctionalSubsystems.TransferTasksManagement.ITransferTask _task;
        private readonly ManualResetEvent _synchronizationEvent = new ManualResetEvent(false);
        private JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferStatus _status;
        private Exception _lastException;

        public WaitHandle Handle { get { return _synchronizationEvent; } }
        public JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferStatus Status { get { return _status; } }
        public Exception LastException { get { return _lastException; } }

        public TransferTaskListener(JalraNia.FunctionalSubsystems.TransferTasksManagement.ITransferTask task)
        {
            _task = task;
            _task.Updated += TaskOnUpdated;

            // Runs the handler once at once, so a task that had already finished before
            // subscribing still sets the event; without this call a waiter could block forever on
            // an update that never comes.
            TaskOnUpdated(this, new JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTaskUpdatedEventArgs(_task));
        }

        private void TaskOnUpdated(object sender, JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTaskUpdatedEventArgs transferTaskUpdatedEventArgs)
        {
            _status = _task.Status;
            _lastException = _task.LastException;
            // Cancelled or Completed alone does not signal; the queue status must also be
            // FinishedWithSuccess. Any state with a non-null LastException still signals below, so
            // waiters must read Status and LastException to tell success from failure.
            if (_task.Status == JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferStatus.Cancelled ||
                _task.Status == JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferStatus.Completed)
            {
                if (_task.QueueStatus == JalraNia.FunctionalSubsystems.TransferTasksManagement.QueueStatus.FinishedWithSuccess)
                {
                    _synchronizationEvent.Set();
                    return;
                }
            }
            if (_task.Status == JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferStatus.FinishedWithError)
            {
                _synchronizationEvent.Set();
                return;
            }
            // Signals on an exception even when the status has not reached a finished value.
            if (_task.LastException != null)
                _synchronizationEvent.Set();
        }

        /// <summary>
        /// Only detaches from the task; the last captured Status and LastException stay readable
        /// after disposal.
        /// </summary>
        public void Dispose()
        {
            _task.Updated -= TaskOnUpdated;
        }
    }

    /// <summary>
    /// Derives from MarshalByRefObject so a caller in another application domain calls this very
    /// instance, and the state it records is visible to the local waiter.
    /// </summary>
    public class LocalTransferListener : MarshalByRefObject, ITransferListener
    {
        private readonly string _localPath;
        private readonly ManualResetEvent _transferred = new ManualResetEvent(false);
        private TransferModifiedEventArgs _lastEventArgs;

        public LocalTransferListener(string localPath)
	    {
            _localPath = localPath;
	    }

        public TransferModifiedEventArgs LastEventArgs { get { return _lastEventArgs; } }
        public WaitHandle Handle { get { return _transferred; } }

        public void TransferModified(TransferModifiedEventArgs transferEventArgs)
        {
            // Stored for every notification, including ones for other paths, so LastEventArgs may
            // describe a different transfer than the one being awaited.
            _lastEventArgs = transferEventArgs;
            // Ordinal string equality: a path that differs only in letter case or separator style
            // does not match and never sets the event.
            if (transferEventArgs.LocalPath == _localPath)
            {
                if (transferEventArgs.State == TransferState.Cancelled || transferEventArgs.State == TransferState.Completed)
                {
                    _transferred.Set();
                }
            }
        }
    }

    internal class ServersAvailabilityStateListener : IDisposable
    {
        private readonly ServiceClientCommon.IServiceFacade _serviceFacade;
        private readonly ManualResetEvent _connectionLost = new ManualResetEvent(false);

        public WaitHandle Handle { get { return _connectionLost; } }
        
        public ServersAvailabilityStateListener(ServiceClientCommon.IServiceFacade serviceServiceFacade)
        {
            _serviceFacade = serviceServiceFacade;
            _serviceFacade.ConnectionStateChanged += OnServersStateChanged;
        }

        private void OnServersStateChanged(object sender, ServiceClientCommon.ServersAvailabilityChangedEventArgs args)
        {
            // Either backend reporting down sets the event; a later report that both are alive
            // does not clear it.
            if (!args.IsDataProviderAlive || !args.IsRsyncAlive)
            {
                _connectionLost.Set();
            }
        }

        public void Dispose()
        {
            _serviceFacade.ConnectionStateChanged -= OnServersStateChanged;
        }
    }

    internal class RemoteFileVersionData : JalraNia.RemoteCommunication.IRemoteFileVersionData
    {
        private readonly long _id;
        private readonly long _size;
        private readonly DateTime _localModificationDate;
        private readonly DateTime _serverCreationDate;
        private readonly bool _isMainVersion;

        public long Id { get { return _id; } }
        public long Size { get { return _size; } }
        public DateTime LocalModificationDate { get { return _localModificationDate; } }
        public DateTime ServerCreationDate { get { return _serverCreationDate; } }
        public bool IsMainVersion { get { return _isMainVersion; } }

        public RemoteFileVersionData(long id, long size, bool isMainVersion, DateTime localModificationDate, DateTime serverCreationDate)
        {
            _id = id;
            _size = size;
            _localModificationDate = localModificationDate;
            _serverCreationDate = serverCreationDate;
            _isMainVersion = isMainVersion;
        }
    }

    internal class GuiDispatcher : MarshalByRefObject, JalraNia.HighLevelLogic.GUI.IGuiDispatcher
    {
        private SwitchingGuiProvider _guiProvider;
        public GuiDispatcher(SwitchingGuiProvider guiProvider)
        {
            _guiProvider = guiProvider;
        }
        
        /// <summary>
        /// Every call returns the same provider object and only swaps its CurrentContext, so the
        /// context from the most recent call applies to every holder of that provider.
        /// </summary>
        public JalraNia.HighLevelLogic.GUI.IGuiProvider GetGui(JalraNia.HighLevelLogic.GUI.GuiProviderContext ctx)
        {
            _guiProvider.CurrentContext = ctx;
            return _guiProvider;
        }
    }
}
