using System.Windows.Controls;

namespace IBardSQLServerRestoreTool.View.Steps
{
    /// <summary>
    /// The actions of the restore chain and how far each has come.
    /// </summary>
    public partial class RestoringStepView : UserControl
    {
        public RestoringStepView()
        {
            InitializeComponent();
        }
    }
}
