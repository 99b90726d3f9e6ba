using System;
using System.Windows.Input;
using selriFen.WPF_Model.Services;
using selriFen.WPF_ViewModels.Utils;
using Unity;
using Utils;

namespace selriFen.WPF_ViewModels.ViewModels
{
    /// <summary>
    /// A report the user sends through the reporting service (log files, suggestions): the message,
    /// the send command and whether a send is running. Subclasses start the send and tell the
    /// outcome.
    /// </summary>
    internal abstract class BaseReportingVM : BaseViewModel
    {
        protected ReportingService _reportingService;
        private string _reportMessage = "";
        private bool _isSending;

        [InjectionMethod]
        public void Inject(ReportingService reportingService)
        {
            _reportingService = reportingService;
        }

        public string ReportMessage
        {
            get { return _reportMessage; }
            set
            {
                _reportMessage = value;
                OnPropertyChanged("ReportMessage");
            }
        }

        public bool IsSending
        {
            get { return _isSending; }
            private set
            {
                _isSending = value;
                OnPropertyChanged("IsSending");
            }
        }

        public ICommand SendCommand
        {
            get { return new RelayCommand(param => PerformAction(), param => !IsSending); }
        }

        protected abstract void PerformAction();

        protected void OnActionStarted()
        {
            IsSending = true;
        }

        protected void OnSuccessAction()
        {
            IsSending = false;
            ReportMessage = "";
        }

        protected void OnFailedAction(Exception exception)
        {
            IsSending = false;
            Logger.WriteException(exception);
        }
    }
}
