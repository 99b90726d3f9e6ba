using System.Windows.Controls;

namespace IBardSQLServerRestoreTool.View.Steps
{
    /// <summary>
    /// The restored database's name and the restore options.
    /// </summary>
    public partial class SettingsSelectionStepView : UserControl
    {
        public SettingsSelectionStepView()
        {
            InitializeComponent();
        }
    }
}
