/*
 * Shows account usage and live transfer progress from StatusService. Inject must run first: it
 * stores the service, routes each transfer-status event into SessionParamsChanged and wraps the
 * main download session. SessionParamsChanged re-raises the aggregate counters, then syncs
 * TransferTaskList on the dispatcher with the current task of the upload session, the main
 * download session and each other session, and finally prunes download entries that no session
 * still reports. OnOpen and OnClose pair the AllDataLoaded and account-status subscriptions. The
 * force-synchronization command disables itself for three seconds after each use.
 */
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using WpfUtil.Interactiviti;
using selriFen.MODEL.Standard;
using selriFen.WPF_Model.Services;
using selriFen.WPF_VIEW.Helpers;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels.Workspace.Action;
using selriFen.WPF_ViewModels.ViewModels.Workspace.Items.Lists;
using Language;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
 
namespace selriFen.WPF_ViewModels.ViewModels.Workspace
{
    public class StatusVM : BaseViewModel
    {
        readonly DownloadTransferSessionsGroupVM _downloadTransferSessionGrorp = new DownloadTransferSessionsGroupVM();
        readonly TransferSessionStatusVM _uploadTransferSession = new TransferSessionStatusVM();
        readonly TransferSessionStatusVM _downloadTransferSession = new TransferSessionStatusVM();

        readonly TransferTaskVM _uploadTT = new UploadTransferTaskVM();
        /// <summary>
        /// Created in Inject because it wraps the service's main download session;
        /// FilterDownloadTasks never prunes it.
        /// </summary>
        TransferTaskVM _downloadTT;

        StatusService _statusService;
        readonly object _forceSynchronizationEnabledLock = new object();
        /// <summary>
        /// Read and written only under _forceSynchronizationEnabledLock, and false during the
        /// three-second wait after a forced synchronization.
        /// </summary>
        bool _forceSynchronizationEnabled = true;
        DelegateCommand<object> _forceSynchronizationCommand = null;
        /// <summary>
        /// Taken from the service on each open and not updated in between, so CanExecute uses the
        /// value from the last open.
        /// </summary>
        bool _hasAnyTasks = true;
        System.Threading.Timer _reenablingForceSynchronizationCommand = null;

        public StatusVM()
        {
            TransferTaskList = new ObservableCollection<TransferTaskVM>();
            DispatcherExt.Invoke(() =>
                System.Windows.Application.Current.Exit += Current_Exit);
            // The loader reads _statusService when it runs, so it depends on Inject having run by
            // then. OnOpen requests this entry on each open.
            LongBindingSet.RegisterPropertyToLoad("NOTPROPERTYAccountDetails", () =>
            {
                _statusService.UpdateAccountDetails(null);
                return null;
            }, false);
        }

        void StatusVM_AllDataLoaded(object sender, EventArgs e)
        {
            RaisePropertyChangeForEach();
        }

        void Current_Exit(object sender, System.Windows.ExitEventArgs e)
        {
        }

        protected override void OnOpen()
        {
            // Paired with the removal in OnClose, so reopening does not stack handlers.
            AllDataLoaded += StatusVM_AllDataLoaded;
            LongBindingSet.Value("NOTPROPERTYAccountDetails", true);
            _uploadTransferSession.UnderlyingSessionService = _statusService.UploadTransferSessionService;
            _uploadTransferSession.Open();

            _statusService.AccountStatusEventHandler.HandledEvent += AccountStatusEventHandler_HandledEvent;

            // Called directly so the counters and task list are filled at once instead of waiting
            // for the first transfer event.
            SessionParamsChanged(null, EventArgs.Empty);

            _hasAnyTasks = _statusService.HasAnyTasks;
        }

        void AccountStatusEventHandler_HandledEvent(object sender, EventArgs e)
        {
            OnPropertyChanged("AccountSize");
            OnPropertyChanged("UsedSize");
            OnPropertyChanged("ReversedSizePercentage");
            OnPropertyChanged("UsedSizePercentage");
        }

        void ConnectToOtherSessions()
        {
            foreach (var otherSession in _statusService.OtherSessions)
            {
                otherSession.SessionParamsChanged += SessionParamsChanged;
            }
        }

        protected override void OnClose()
        {
            AllDataLoaded -= StatusVM_AllDataLoaded;
            _statusService.AccountStatusEventHandler.HandledEvent -= AccountStatusEventHandler_HandledEvent;

            _uploadTransferSession.Close(); 
            _downloadTransferSession.Close();
        }

        void FilterDownloadTasks()
        {
            List<TransferTaskVM> removeList = new List<TransferTaskVM>();
            // Removal is deferred to a separate list because the collection cannot change while it
            // is being enumerated.
            // The bound list is read on the dispatcher, where all its changes happen.
            List<TransferTaskVM> downloadTasks = new List<TransferTaskVM>();
            DispatcherExt.Invoke(() =>
                downloadTasks.AddRange(TransferTaskList.Where(a => a.TransferTask.Direction == TransferDirection.Download)));
            foreach (var transferTask in downloadTasks)
            {
                bool found = false;
                // An entry is kept if it equals the main download wrapper or if some other
                // session's current task has the same Id; every other download entry is queued for
                // removal. For example, with other sessions on tasks 7 and 9, a listed download
                // for task 8 is removed.
                if (!transferTask.Equals(_downloadTT))
                {
                foreach (var otherSession in _statusService.OtherSessions)
                {
                    if(otherSession.CurrentTaskInfo != null && 
                        otherSession.CurrentTaskInfo.Id == transferTask.TransferTask.Id)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    removeList.Add(transferTask);
                    }
                }
            }
            while(removeList.Count > 0)
            {
                // Each removal is its own dispatcher call, taking the first queued entry out of
                // both lists.
                DispatcherExt.Invoke(() =>
                    {
                        TransferTaskList.Remove(removeList[0]);
                        removeList.RemoveAt(0);
                    });
            }
        }

        void SessionParamsChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("TransferredDataAmount");
            OnPropertyChanged("LeftDataAmount");
            OnPropertyChanged("TotalFilesCount");
            OnPropertyChanged("TransferredFilesCount");
            OnPropertyChanged("LeftFilesCount");
            OnPropertyChanged("IsTransferring");
            OnPropertyChanged("IsIdle");

            // Upload and main download reuse fixed wrappers, so one view model per session
            // persists across events.
            HandleCurrentTransferTaskChanged(_uploadTT, _statusService.UploadTransferSessionService.CurrentTaskInfo);
            HandleCurrentTransferTaskChanged(_downloadTT, _statusService.DownloadTransferSessionService.CurrentTaskInfo);

            foreach (var otherSession in _statusService.OtherSessions)
            {
                // A new wrapper is built for each other session on every event. Contains uses
                // TransferTaskVM equality, so whether a new wrapper counts as already listed
                // depends on how that type compares.
                var downloadTaskVM = new DownloadTransferTaskVM(otherSession);
                downloadTaskVM.TransferTask = otherSession.CurrentTaskInfo;
                HandleCurrentTransferTaskChanged(downloadTaskVM, otherSession.CurrentTaskInfo);
            }

            OnPropertyChanged("DownloadTransfersSessionsGroup");

            // Pruning runs last, so it sees the entries just added for the current sessions.
            FilterDownloadTasks();
        }

        void HandleCurrentTransferTaskChanged(TransferTaskVM _transferTaskVM, ITransferTask taskInfo)
        {
            // Runs on the dispatcher with a five-second wait. A non-null task is set on the
            // wrapper, which is added if not listed and then refreshed. A null task removes the
            // wrapper, which is how a session with no current task leaves the list.
            DispatcherExt.InvokeWithTimeout(() =>
            {
                if (taskInfo != null)
                {
                    _transferTaskVM.TransferTask = taskInfo;
                    
                    if (!TransferTaskList.Contains(_transferTaskVM))
                        TransferTaskList.Add(_transferTaskVM);
                    _transferTaskVM.Update();
                }
                else
                {
                    if (TransferTaskList.Contains(_transferTaskVM))
                        TransferTaskList.Remove(_transferTaskVM);
                }
            }, TimeSpan.FromSeconds(5), false);    
        }

        [InjectionMethod]
        public void Inject(StatusService statusService)
        {
            _statusService = statusService;
            
            // Attached once here rather than in OnOpen, so OnClose does not remove it. The handler
            // passes this view model as sender with null args.
            _statusService.TransferStatusEventHandler.HandledEvent += (_, __) => SessionParamsChanged(this, null);

            _downloadTT = new DownloadTransferTaskVM(_statusService.DownloadTransferSessionService);
        }

        public DownloadTransferSessionsGroupVM DownloadTransfersSessionsGroup
        {
            get
            {
                return _downloadTransferSessionGrorp;
            }
        }

        public TransferSessionStatusVM UploadTransferSession
        {
            get
            {
                return _uploadTransferSession;
            }
        }

        public TransferSessionStatusVM DownloadTransferSession
        {
            get
            {
                return _downloadTransferSession;
            }
        }

        public ObservableCollection<TransferTaskVM> TransferTaskList
        { get; private set;}

        public long AccountSize
        {
            get
            {
                return _statusService.AccountSize;
            }
        }

        public long UsedSize
        {
            get
            {
                return _statusService.UsedSize;
            }
        }

        public double UsedSizePercentage
        {
            get
            {
                // Percent of the account in use: 25 used of 100 gives 25.0. Because this is double
                // division, a zero AccountSize yields NaN or infinity instead of throwing.
                return ((double)_statusService.UsedSize) / ((double)_statusService.AccountSize) * 100.0;
            }
        }

        public double ReversedSizePercentage
        {
            get
            {
                // Same formula applied to ReversedSize, refreshed with the other account values
                // when the account status event fires.
                return ((double)_statusService.ReversedSize) / ((double)_statusService.AccountSize) * 100.0;
            }
        }

        public long TransferredDataAmount
        {
            get
            {
                return UploadTransferSession.TransferredDataAmount + DownloadTransfersSessionsGroup.TransferredDataAmount;
            }
        }

        public long TotalFilesCount
        {
            get
            {
                return UploadTransferSession.TotalFilesCount + DownloadTransfersSessionsGroup.TotalFilesCount;
            }
        }

        public long TransferredFilesCount
        {
            // The download group's transferred count is derived as total minus left: 10 total with
            // 4 left gives 6, and with 3 uploaded the result is 9.
            get
            {
                // Sums the upload's transferred count with the download group's transferred count.
                return UploadTransferSession.TransferredFilesCount
                    + (DownloadTransfersSessionsGroup.TotalFilesCount - DownloadTransfersSessionsGroup.LeftFilesCount);
            }
        }

        public long LeftDataAmount
        {
            get
            {
                return UploadTransferSession.LeftDataAmount + DownloadTransfersSessionsGroup.LeftDataAmount;
            }
        }

        public long LeftFilesCount
        {
            get
            {
                return UploadTransferSession.LeftFilesCount + DownloadTransfersSessionsGroup.LeftFilesCount;
            }
        }

        public bool IsTransferring
        {
            get
            {
                // Counts as transferring when any files remain in the upload session or the
                // download group; data amounts are not consulted.
                return UploadTransferSession.LeftFilesCount > 0 || DownloadTransfersSessionsGroup.LeftFilesCount > 0;
            }
        }

        public bool IsIdle
        {
            get
            {
                return !IsTransferring;
            }
        }

        public ICommand ForceSynchronizationCommand
        {
            get
            {
                return _forceSynchronizationCommand ?? (_forceSynchronizationCommand = new DelegateCommand<object>(param =>
                {
                    // The service call comes first. The command then marks itself disabled and
                    // arms a timer due in 3000 ms. The null check keeps a single timer, so the
                    // wait is never restarted.
                    _statusService.ForceSynchronization();
                    lock (_forceSynchronizationEnabledLock)
                    {
                        _forceSynchronizationEnabled = false;
                        if (_reenablingForceSynchronizationCommand == null)
                        {
                            _reenablingForceSynchronizationCommand = new System.Threading.Timer(d => DispatcherExt.Invoke( ()=>
                                {
                                    // The timer callback runs on a thread-pool thread, so this
                                    // reset is moved to the dispatcher. Under the lock it
                                    // re-enables the command, then disposes and clears the timer
                                    // so the next use can arm a new one. CanExecuteChanged is
                                    // raised after the lock is released.
                                    lock (_forceSynchronizationEnabledLock)
                                    {
                                        _forceSynchronizationEnabled = true;

                                        _reenablingForceSynchronizationCommand.Dispose();
                                        _reenablingForceSynchronizationCommand = null;
                                    }
                                    _forceSynchronizationCommand.RaiseCanExecuteChanged();
                                }), null, 3000, 0);
                        }
                    }
                    _forceSynchronizationCommand.RaiseCanExecuteChanged();
                }, param =>
                {
                    // Needs both tasks present at the last open and no cool-down in progress.
                    lock (_forceSynchronizationEnabledLock)
                    {
                        return _hasAnyTasks && _forceSynchronizationEnabled;
                    }
                }));
            }
        }

        public ICommand RefreshAccountDetails
        {
            get
            {
                return new DelegateCommand(()=>
                {
                    _statusService.RefreshAccountDetails();
                });
            }
        }

        public ICommand OpenVirtualDrive
        {
            get
            {
                return new RelayCommand(a =>
                {
                    new IBardDataActionVM().Open();
                });
            }
        }
    }
}
