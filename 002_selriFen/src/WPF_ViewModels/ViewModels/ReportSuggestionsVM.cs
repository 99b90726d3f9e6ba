/*
 * Suggestions-report dialog view model: PerformAction sends ReportMessage through the reporting
 * service, and the service's start and end events drive the base class callbacks. Handlers are
 * attached in OnOpen and detached in OnClose, so only an open dialog reacts to those events.
 */
#region

using System;
using selriFen.Properties;
using selriFen.WPF_Model.Services;
using IBardHighLevel.UserActionsFacadeHelpers;
using selriFen.WPF_ViewModels.ViewModels;

#endregion

namespace selriFen.WPF_ViewModels.ViewModels {
    internal class ReportSuggestionsVM : BaseReportingVM
    {
        protected override void OnOpen()
        {
            base.OnOpen();
            _reportingService.SendSuggestionStarted += ReportingServiceOnSendSuggestionStarted;
            _reportingService.SendSuggestionsEnded += ReportingServiceOnSendSuggestionsEnded;
        }

        /// <summary>
        /// On success it shows the finished message and calls OnSuccessAction. On failure it shows
        /// the failed message, then passes the exception to OnFailedAction.
        /// </summary>
        private void ReportingServiceOnSendSuggestionsEnded(object sender, OperationWorkerEventArgs operationWorkerEventArgs)
        {
            if (!operationWorkerEventArgs.ExceptionThrown) {
                MessageBoxHelper.ShowInfo(Resources.SuggestionsSendingFinish);
                OnSuccessAction();
            }
            else
            {
                MessageBoxHelper.ShowInfo(Resources.SuggestionsSendingFailed);
                OnFailedAction(operationWorkerEventArgs.Exception);
            }
        }

        private void ReportingServiceOnSendSuggestionStarted(object sender, EventArgs eventArgs)
        {
            OnActionStarted();
        }

        /// <summary>
        /// Detaching before base.OnClose mirrors OnOpen, which attaches after base.OnOpen.
        /// </summary>
        protected override void OnClose()
        {
            _reportingService.SendSuggestionStarted -= ReportingServiceOnSendSuggestionStarted;
            _reportingService.SendSuggestionsEnded -= ReportingServiceOnSendSuggestionsEnded;
            base.OnClose();
        }

        #region BaseReportingVM((( Implement )))

        protected override void PerformAction()
        {
            _reportingService.SendSuggestionsFiles(ReportMessage);
        }

        #endregion
    }
}
