/*
 * Log-file report dialog view model: PerformAction sends ReportMessage through the reporting
 * service's SendLogFiles, and the service's start and end events drive the base class callbacks.
 * The handlers are attached only between OnOpen and OnClose.
 */
#region

using System;
using selriFen.Infrastructure;
using selriFen.Properties;
using selriFen.WPF_Model.Services;
using IBardHighLevel.UserActionsFacadeHelpers;
using selriFen.WPF_ViewModels.ViewModels;

#endregion

namespace selriFen.WPF_ViewModels.ViewModels {
    #region BaseReportingVM((( Invoked )))

    internal class ReportingLogFilesVM : BaseReportingVM
    {
         /// <summary>
         /// Subscribes before calling base.OnOpen, the reverse of the order in the suggestions
         /// dialog.
         /// </summary>
         protected override void OnOpen()
        {
            _reportingService.SendLogFilesStarted += ReportingServiceOnSendLogFilesStarted;
            _reportingService.SendLogFilesEnded += ReportingServiceOnSendLogFilesEnded;
            base.OnOpen();
            
        }

        /// <summary>
        /// On success it shows a message and calls OnSuccessAction. On failure it shows no message
        /// box; instead it reports the exception through OnFailedAction and then opens the window
        /// resolved as OpenLogsLocalizationsWindowVM.
        /// </summary>
        private void ReportingServiceOnSendLogFilesEnded(object sender, OperationWorkerEventArgs operationWorkerEventArgs)
        {
            if (!operationWorkerEventArgs.ExceptionThrown) {
                MessageBoxHelper.ShowInfo(Resources.LogsSendingFinish);
                OnSuccessAction();
            }
            else
            {
                OnFailedAction(operationWorkerEventArgs.Exception);
                VMContainer.Resolve<OpenLogsLocalizationsWindowVM>().Open();
            }
        }

        private void ReportingServiceOnSendLogFilesStarted(object sender, EventArgs eventArgs)
        {
            OnActionStarted();
        }

        /// <summary>
        /// Detaches both handlers; without this, a later send would still call into this closed
        /// instance.
        /// </summary>
        protected override void OnClose()
        {
            _reportingService.SendLogFilesStarted -= ReportingServiceOnSendLogFilesStarted;
            _reportingService.SendLogFilesEnded -= ReportingServiceOnSendLogFilesEnded;
            base.OnClose();
        
        }

        #region BaseReportingVM((( Implement )))

        protected override void PerformAction()
        {
            _reportingService.SendLogFiles(ReportMessage);
        }

        #endregion
    }

    #endregion
}
