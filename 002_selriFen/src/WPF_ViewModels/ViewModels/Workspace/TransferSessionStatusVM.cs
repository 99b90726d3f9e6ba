/*
 * View model for the live status of one transfer session, read from a TransferSessionService. The
 * service must be assigned before OnOpen, which subscribes to its change and long-task events.
 * OnClose removes the handlers. Each figure is recomputed from the service's current statistics on
 * every read. HandleSessionParamsChanged raises change notifications for all of these figures so
 * the view pulls fresh values. The pause flag is kept locally and is set by the commands.
 */
using System;
using selriFen.WPF_Model.Services;
using selriFen.WPF_ViewModels.Utils;
using JalraNia.FunctionalSubsystems;
using System.Windows.Input;
using Resources=selriFen.Properties.Resources;
using System.IO;
using IBardHighLevel.UserActionsFacadeHelpers;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace
{
    public class TransferSessionStatusVM: BaseViewModel
    {
        private TransferSessionService _underlyingSessionService;

        /// <summary>
        /// Must be assigned before the view model opens, because OnOpen and most getters use it
        /// without a null check.
        /// </summary>
        public TransferSessionService UnderlyingSessionService
        {
            get
            {
                return _underlyingSessionService;
            }
            set
            {
                _underlyingSessionService = value;
            }
        }

        protected override void  OnClose()
        {
            // The null check lets a view model that never received a service close without error.
            if (_underlyingSessionService != null)
            {
                _underlyingSessionService.SessionParamsChanged -= HandleSessionParamsChanged;
                _underlyingSessionService.LongTaskStart -= LongTaskStatusChanged;
                _underlyingSessionService.LongTaskEnd -= LongTaskStatusChanged;
            }
        }

        protected override void OnOpen()
        {
            _underlyingSessionService.SessionParamsChanged += HandleSessionParamsChanged;
            _underlyingSessionService.LongTaskStart += LongTaskStatusChanged;
            _underlyingSessionService.LongTaskEnd += LongTaskStatusChanged;
            // The local pause flag starts from the service's state. After this, only the commands
            // change it; session updates just re-raise its notification.
            IsPaused = _underlyingSessionService.IsPaused;
        }

        /// <summary>
        /// The same handler serves both start and end, because IsDoingLongOperation reads the
        /// service's live flag either way.
        /// </summary>
        void LongTaskStatusChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("IsDoingLongOperation");
        }

        private void HandleSessionParamsChanged(object sender, EventArgs e)
        {                      
            OnPropertyChanged("TotalDataAmount");
            OnPropertyChanged("TransferredDataAmount");
            OnPropertyChanged("LeftDataAmount");
            OnPropertyChanged("TotalFilesCount");
            OnPropertyChanged("TransferredFilesCount");
            OnPropertyChanged("LeftFilesCount");
            OnPropertyChanged("PercentageDataTransferred");
            OnPropertyChanged("IsInProgress");
            OnPropertyChanged("TimeToFinish");
            OnPropertyChanged("BytesPerSeconds");
            OnPropertyChanged("FileName");
            OnPropertyChanged("IsTransferringNow");
            OnPropertyChanged("IsPaused");
        }

        public TimeSpan TimeToFinish
        {
            get
            {
                if (_underlyingSessionService.CurrentTaskInfo == null)
                {
                    return TimeSpan.Zero;
                }
                float bitrate = _underlyingSessionService.CurrentTaskInfo.Bitrate;
                // A missing task or a bitrate at or below 0.01 returns zero, avoiding division by
                // a near-zero rate.
                if (bitrate <= 0.01)
                {
                    return TimeSpan.Zero;
                }
                // Uses the amount that is left. Example: 10240 units left at a
                // bitrate of 10 give 10240 / (10 × 1024) = 1 second.
                return
                    TimeSpan.FromSeconds(
                        LeftDataAmount /
                        (bitrate * 1024));
            }
        }

        public int BytesPerSeconds
        {
            get
            {
                if (_underlyingSessionService.CurrentTaskInfo == null)
                {
                    return 0;
                }
                // Reported as 0 while paused. Otherwise the bitrate is truncated to an int, so for
                // example 12.9 becomes 12.
                return IsPaused ? 0 : (int) _underlyingSessionService.CurrentTaskInfo.Bitrate;
            }
        }

        public long TotalDataAmount
        {
            get
            {
                return _underlyingSessionService.SessionStatistics.TotalDataAmount;
            }
        }

        public long TransferredDataAmount
        {
            get
            {
                return _underlyingSessionService.SessionStatistics.TransferredDataAmount;
            }
        }

        public long LeftDataAmount
        {
            get
            {
                long leftValue = TotalDataAmount - TransferredDataAmount;
                // Clamped at zero. For example, a total of 100 with 120 transferred gives 0, not
                // -20.
                return leftValue < 0 ? 0 : leftValue;
            }
        }

        public long TotalFilesCount
        {
            get
            {
                return _underlyingSessionService.SessionStatistics.TotalFilesCount;
            }
        }

        public long TransferredFilesCount
        {
            get
            {
                return _underlyingSessionService.SessionStatistics.TransferredFilesCount;
            }
        }

        public long LeftFilesCount
        {
            get
            {
                // Not clamped, unlike LeftDataAmount.
                return TotalFilesCount - TransferredFilesCount;
            }
        }              

        public double PercentageDataTransferred
        {
            get
            {
                // Returns 0 when there are no files or no data, which also avoids dividing by
                // zero.
                if (TotalFilesCount == 0 || _underlyingSessionService.SessionStatistics.TotalDataAmount == 0)
                {
                    return 0;
                }
                // For example, 250 transferred of 1000 gives 25.0. Results above 100 are capped at
                // 100.
                double percentageTransferred =
                    ((double)_underlyingSessionService.SessionStatistics.TransferredDataAmount/
                     _underlyingSessionService.SessionStatistics.TotalDataAmount*100.0);
                return percentageTransferred > 100 ? 100 : percentageTransferred; 
            }
        }

        /// <summary>
        /// Local copy of the pause state that the view binds to, independent of later changes in
        /// the service.
        /// </summary>
        bool _isPaused = false;

        public bool IsPaused
        {
            get { return _isPaused; }
            set
            {
                // Notifications are raised only on a real change. BytesPerSeconds is included
                // because it reads IsPaused.
                if (_isPaused != value)
                {
                    _isPaused = value;
                    OnPropertyChanged("IsPaused");
                    OnPropertyChanged("BytesPerSeconds");
                }
            }
        }

        public ICommand PauseOrResume
        {
            get
            {
                return new RelayCommand((a) =>
                                            {
                                                // The flag is flipped from the service's current
                                                // state before the request is sent, so the view
                                                // shows the new state at once.
                                                IsPaused = !_underlyingSessionService.IsPaused;
                                                _underlyingSessionService.PauseOrResumeAsLongTask();
                                            });
                                                            
            }
        }

        public ICommand Stop
        {
            get
            {
                return new RelayCommand((a) =>
                                            {
                                                // Stopping clears the local pause flag, so the view
                                                // no longer shows the session as paused.
                                                IsPaused = false;
                                                _underlyingSessionService.StopAsLongTask();
                                            });
            }
        }

        public bool IsInProgress
        {
            get
            {
                // Based on file counts alone. For example, 3 of 5 files transferred leaves 2, so
                // the session counts as in progress.
                return LeftFilesCount != 0;
            }
        }

        public bool IsTransferringNow
        {
            get
            {
                return IsInProgress && !IsPaused;
            }
        }

        public bool IsDoingLongOperation
        {
            get { return _underlyingSessionService.LongOperationInProgress; }
        }

        public string FileName
        {
            get
            {
                if (_underlyingSessionService.CurrentTaskInfo == null)
                {
                    return String.Empty;
                }
                // Only the name part of the local path is shown. For example, "C:\data\a.txt"
                // gives "a.txt".
                return Path.GetFileName(_underlyingSessionService.CurrentTaskInfo.LocalPath.FullPath);
            }
        }
    }
}
