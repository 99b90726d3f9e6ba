/*
 * Tool-tip view model that reports upload and download progress from the StatusService session
 * statistics. It keeps no copy of the numbers: each property reads the statistics when asked. Any
 * property change on the resolved StatusVM raises change notifications for all six properties, so
 * bindings read them again.
 */
#region

using selriFen.Infrastructure;
using selriFen.WPF_Model.Services;
using selriFen.WPF_ViewModels.ViewModels.Workspace;

#endregion

namespace selriFen.WPF_ViewModels.ViewModels.Icons
{
    public class PopupToolTipVM : BaseViewModel
    {
        private StatusService ss;
        private StatusVM svm;

        /// <summary>
        /// Both dependencies come from the containers at construction, so they must be registered
        /// before the first instance is created.
        /// </summary>
        public PopupToolTipVM()
        {
            ss = ModelContainer.Resolve<StatusService>();
            svm = VMContainer.Resolve<StatusVM>();

            svm.PropertyChanged += PopupToolTipVM_PropertyChanged;
        }

        private void PopupToolTipVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("LeftUploadDataAmount");
            OnPropertyChanged("LeftDowloadDataAmount");
            OnPropertyChanged("PercentageUploadDataTransferred");
            OnPropertyChanged("PercentageDownloadDataTransferred");
            OnPropertyChanged("IsTransferring");
            OnPropertyChanged("IsIdle");
        }

        public bool IsTransferring
        {
            get { return !IsIdle; }
        }

        /// <summary>
        /// Idle means nothing is left in either direction, e.g. 0 upload and 0 download remaining.
        /// Any nonzero remainder makes IsTransferring true.
        /// </summary>
        public bool IsIdle
        {
            get { return (LeftUploadDataAmount + LeftDowloadDataAmount) == 0; }
        }

        public double PercentageUploadDataTransferred
        {
            get
            {
                double uploadDataAmount = ss.UploadTransferSessionService.SessionStatistics.TotalDataAmount;
                // A zero or negative total returns 0 instead of dividing. Because the total is a
                // double, the division is floating-point, e.g. 50 of 200 gives 25.
                if (uploadDataAmount <= 0)
                    return 0;
                return ((ss.UploadTransferSessionService.SessionStatistics.TransferredDataAmount)/
                        uploadDataAmount)*100;
            }
        }

        public long LeftUploadDataAmount
        {
            // Remaining amount is total minus transferred, e.g. 200 minus 50 gives 150.
            get { return ss.UploadTransferSessionService.SessionStatistics.TotalDataAmount - ss.UploadTransferSessionService.SessionStatistics.TransferredDataAmount; }
        }

        public double PercentageDownloadDataTransferred
        {
            get
            {
                double downloadDataAmount = ss.DownloadTransferSessionService.SessionStatistics.TotalDataAmount;
                if (downloadDataAmount == 0)
                    return 0;
                return
                    ((ss.DownloadTransferSessionService.SessionStatistics.TransferredDataAmount)/downloadDataAmount)*
                    100;
            }
        }

        public long LeftDowloadDataAmount
        {
            get { return ss.DownloadTransferSessionService.SessionStatistics.TotalDataAmount - ss.DownloadTransferSessionService.SessionStatistics.TransferredDataAmount; }
        }
    }
}
