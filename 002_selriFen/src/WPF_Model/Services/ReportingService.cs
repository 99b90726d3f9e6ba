using System;
using System.Diagnostics;
using IBardClient.WPF_Model;
using IBardHighLevel.UserActionsFacadeHelpers;
using Language;
using Unity;
using ServiceClientCommon;
using Utils;

namespace selriFen.WPF_Model.Services
{
    class ReportingService:ServiceBase
    {
        private IServiceFacade _serviceFacade;
        
        /// <summary>
        /// Synchronous call on the caller's thread, unlike the two send methods.
        /// </summary>
        public string PrepareLogPack()
        {
            return _serviceFacade.PrepareLogsPack();
        }

        public void SendLogFiles(string message)
        {
            // A new worker is created per call, so each send raises its own start and end events
            // and concurrent sends do not share handlers.
            LongOperationWorker l = new LongOperationWorker();
            l.LongTaskStart += OnSendLogFilesStarted;
            l.LongTaskEnded += OnSendLogFilesEnded;
            // The facade call runs inside the worker; completion and any failure are reported
            // through SendLogFilesEnded rather than returned here.
            l.DoLongOperation(()=>_serviceFacade.SendLogsReport(message));
        }

        public void SendSuggestionsFiles(string message)
        {
            LongOperationWorker l = new LongOperationWorker();
            l.LongTaskStart += OnSendSuggestionsStarted;
            l.LongTaskEnded += OnSendSuggestionEnded;
            // Suggestions go through the user actions facade, not the log pack path, and report
            // through the suggestion events.
            l.DoLongOperation(()=>_serviceFacade.UserActionsFacade.AddSuggestions(message));
        }
        /// <summary>
        /// Event which invokes, when sending log files has been started.
        /// </summary>
        public event EventHandler SendLogFilesStarted;
        /// <summary>
        /// Event which invokes when sending log files has been ended.
        /// </summary>
        public event EventHandler<OperationWorkerEventArgs> SendLogFilesEnded;
        /// <summary>
        /// Event which invokes when sending suggestions has been started.
        /// </summary>
        public event EventHandler SendSuggestionStarted;
        /// <summary>
        /// Event which invokes when sending suggestions has been ended.
        /// </summary>
        public event EventHandler<OperationWorkerEventArgs> SendSuggestionsEnded;
        /// <summary>
        /// Method which executes event SendLogFilesStarted.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="args">Event args.</param>
        private void OnSendLogFilesStarted(object sender, EventArgs args)
        {
            if (SendLogFilesStarted != null)
                SendLogFilesStarted(sender, args);
        }
        /// <summary>
        /// Method which executes event SendLogFilesEnded.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event args.</param>
        private void OnSendLogFilesEnded(object sender, OperationWorkerEventArgs e)
        {
            if (SendLogFilesEnded != null)
                SendLogFilesEnded(sender, e);
        }
        /// <summary>
        /// Method which executes event SendSuggestionStarted.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="args">Event args.</param>
        private void OnSendSuggestionsStarted(object sender, EventArgs args)
        {
            if (SendSuggestionStarted != null)
                SendSuggestionStarted(sender, args);
        }
        /// <summary>
        /// Method which executes event SendSuggestionsEnded.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event args.</param>
        private void OnSendSuggestionEnded(object sender, OperationWorkerEventArgs e)
        {
            if (SendSuggestionsEnded != null)
                SendSuggestionsEnded(sender, e);
        }
        /// <summary>
        /// Method which injects dependencies.
        /// </summary>
        /// <param name="serviceFacade">Service facade which handles IBardClient.</param>
        [InjectionMethod]
        public void Inject(IServiceFacade serviceFacade)
        {
            // Must run before any other member is used, since every operation reads this field.
            _serviceFacade = serviceFacade;
        }
        internal void OpenLogFilesLocalizations(string filePath)
        {
            // Quotes are stripped from the path so it cannot close the quoted /select argument
            // early; a null path becomes an empty selection.
            Process.Start("explorer.exe","/select,\""+(filePath ?? string.Empty).Replace("\"", string.Empty)+"\"");
        }
    }
}
