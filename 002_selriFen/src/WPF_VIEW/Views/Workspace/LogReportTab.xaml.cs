using System.Windows;
using System.Windows.Controls;
using selriFen.WPF_ViewModels.ViewModels.Workspace;

namespace selriFen.WPF_View.Views.Workspace
{
    /// <summary>
    /// The reports tab: LogReportVM's two reports are internal members, so they are handed to their
    /// panels here rather than bound.
    /// </summary>
    public partial class LogReportTab : UserControl
    {
        public LogReportTab()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            var logReport = DataContext as LogReportVM;
            LogFilesPanel.DataContext = logReport == null ? null : logReport.ReportLogFilesVM;
            SuggestionsPanel.DataContext = logReport == null ? null : logReport.ReportSuggestionVM;
        }
    }
}
