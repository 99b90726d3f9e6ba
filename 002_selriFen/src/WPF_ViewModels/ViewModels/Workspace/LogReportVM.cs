/*
 * Combines two injected child models, one for log files and one for suggestions, into a single
 * report workspace. Their lifetime follows this model, because opening or closing it also opens or
 * closes both children.
 */
using selriFen.Infrastructure;
using selriFen.MODEL;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_VIEW;
using RalvoRix;
using RalvoRix.Paths;
using Unity;
using System.Windows;
using JalraNia.RemoteCommunication;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace
{
    using JalraNia.FunctionalSubsystems;
    using WPF_VIEW.Parts.ListView;
    using JalraNia.DataElements;

    internal class LogReportVM : BaseViewModel
    {
        private ReportingLogFilesVM _reportLogFilesVM;
        private ReportSuggestionsVM _reportSuggestionVM;

        internal ReportingLogFilesVM ReportLogFilesVM
        {
            get { return _reportLogFilesVM; }
        }

        internal ReportSuggestionsVM ReportSuggestionVM
        {
            get { return _reportSuggestionVM; }
        }

        /// <summary>
        /// Unity supplies both children, and they must be present before OnOpen or OnClose runs.
        /// </summary>
        [InjectionMethod]
        public void Inject(ReportingLogFilesVM logs, ReportSuggestionsVM suggestions)
        {
            _reportLogFilesVM = logs;
            _reportSuggestionVM = suggestions;
        }

        protected override void OnOpen()
        {
            // The children are opened before the base class handles opening, so they are ready by
            // the time base.OnOpen completes.
            _reportLogFilesVM.Open();
            _reportSuggestionVM.Open();
            base.OnOpen();
        }
        protected override void OnClose()
        {
            _reportLogFilesVM.Close();
            _reportSuggestionVM.Close();
            base.OnClose();
        }
    }
}
