/*
 * Gathers download figures over a group of transfer sessions: the main download transfer session
 * plus each session in the status service's OtherSessions. Every property reads the sessions'
 * current statistics or task info on each get and adds the main session to the sum over the other
 * sessions, so nothing is cached between reads. The status service is resolved once from
 * ModelContainer in the constructor. The stop command asks the main session and then each other
 * session to stop as a long task.
 */
using System.Linq;
using System.Windows.Input;
using selriFen.Infrastructure;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_Model.Services;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace
{
    public class DownloadTransferSessionsGroupVM : BaseViewModel
    {
        private readonly StatusService _statusService;

        public DownloadTransferSessionsGroupVM()
        {
            _statusService = ModelContainer.Resolve<StatusService>();
        }

        public float PercentageDownloadDone
        {
            get
            {
                // Summed in float, like the transferred amount below, so the percentage is a float
                // division.
                float total = _statusService.OtherSessions.Sum(a => a.UnderlyingSesssion.CurrentStatistics.TotalDataAmount) +
                    _statusService.DownloadTransferSessionService.UnderlyingSesssion.CurrentStatistics.TotalDataAmount;
                // A zero total, as when no session has any data yet, returns 0 instead of dividing
                // by zero, which in float would give NaN or infinity.
                if (total == 0f) return 0;
                float value = _statusService.OtherSessions.Sum(a => a.UnderlyingSesssion.CurrentStatistics.TransferredDataAmount) +
                    _statusService.DownloadTransferSessionService.UnderlyingSesssion.CurrentStatistics.TransferredDataAmount;
                // Example: 250 transferred out of 1000 total gives 250 / 1000 * 100 = 25.
                var returnValue = value / total * 100;
                return returnValue;
            }
        }

        /// <summary>
        /// Combined speed as the sum of the current task bitrates of the main session and every
        /// other session.
        /// </summary>
        public float DownloadSpeed
        {
            get
            {
                // The current task info of any session may be null between tasks, and
                // then it adds 0.
                var taskInfo = _statusService.DownloadTransferSessionService.UnderlyingSesssion.CurrentTaskInfo;
                return _statusService.OtherSessions.Sum(a => a.UnderlyingSesssion.CurrentTaskInfo != null ? a.UnderlyingSesssion.CurrentTaskInfo.Bitrate : 0f) +
                    (taskInfo != null ? taskInfo.Bitrate : 0f);
            }
        }

        public bool IsDownloadInProgress
        {
            get
            {
                var downloadSess = _statusService.DownloadTransferSessionService.UnderlyingSesssion.CurrentStatistics;
                // True as soon as any session, other or main, has more files in total than
                // transferred; with 10 total and 10 transferred a session counts as finished.
                return
                    _statusService.OtherSessions.Any(a => a.UnderlyingSesssion.CurrentStatistics.TotalFilesCount - a.UnderlyingSesssion.CurrentStatistics.TransferredFilesCount > 0) ||
                    (downloadSess.TotalFilesCount - downloadSess.TransferredFilesCount) > 0;
            }
        }

        public bool IsDownloadBusy
        {
            get
            {
                // Busy is separate from progress: it only reflects whether any session reports a
                // long operation, such as a stop started by the command below.
                return
                    _statusService.OtherSessions.Any(c => c.LongOperationInProgress) ||
                    _statusService.DownloadTransferSessionService.LongOperationInProgress;
            }
        }

        public bool IsDownloadTransferringNow
        {
            get
            {
                // Returns exactly the same value as IsDownloadInProgress.
                return IsDownloadInProgress;
            }
        }

        public long TotalFilesCount
        {
            get
            {
                return _statusService.OtherSessions.Sum(a => a.UnderlyingSesssion.CurrentStatistics.TotalFilesCount) +
                    _statusService.DownloadTransferSessionService.UnderlyingSesssion.CurrentStatistics.TotalFilesCount;
            }
        }

        public long TransferredFilesCount
        {
            get
            {
                return _statusService.OtherSessions.Sum(a => a.UnderlyingSesssion.CurrentStatistics.TransferredFilesCount) +
                    _statusService.DownloadTransferSessionService.UnderlyingSesssion.CurrentStatistics.TransferredFilesCount;
            }
        }

        public long LeftDataAmount
        {
            get
            {
                // Remaining bytes are computed per session as total minus transferred and then
                // summed; a session at 300 of 1000 adds 700.
                var leftDataAmountDownload = _statusService.DownloadTransferSessionService.UnderlyingSesssion.CurrentStatistics.TotalDataAmount -
                    _statusService.DownloadTransferSessionService.UnderlyingSesssion.CurrentStatistics.TransferredDataAmount;
                return
                    _statusService.OtherSessions.Sum(a => a.UnderlyingSesssion.CurrentStatistics.TotalDataAmount - a.UnderlyingSesssion.CurrentStatistics.TransferredDataAmount)+
                    leftDataAmountDownload;
            }
        }

        public long LeftFilesCount
        {
            get
            {
                // Built from the two file count properties, so each read walks OtherSessions
                // twice.
                return TotalFilesCount - TransferredFilesCount;
            }
        }


        public long TransferredDataAmount
        {
            get
            {
                return _statusService.OtherSessions.Sum(a => a.UnderlyingSesssion.CurrentStatistics.TransferredDataAmount) +
                    _statusService.DownloadTransferSessionService.UnderlyingSesssion.CurrentStatistics.TransferredDataAmount;
            }
        }


        public ICommand StopDownloadTransferSession
        {
            get
            {
                // A new RelayCommand is created on every read of the property; the main session is
                // stopped first, then each other session in order.
                return new RelayCommand(new System.Action<object>(delegate
                {
                    _statusService.DownloadTransferSessionService.StopAsLongTask();
                    foreach (var session in _statusService.OtherSessions)
                    {
                        session.StopAsLongTask();
                    }

                }));
            }
        }
    }

}
