using System.Windows.Controls;

namespace IBardSQLServerRestoreTool.View.Steps
{
    /// <summary>
    /// Where the backups come from: the account or local files.
    /// </summary>
    public partial class SourceSelectionStepView : UserControl
    {
        public SourceSelectionStepView()
        {
            InitializeComponent();
        }
    }
}
