using System.Windows;

namespace selriFen.WPF_View.Views
{
    /// <summary>
    /// The dialog in which a schedule and its triggers are edited (ScheduleEditVM).
    /// </summary>
    public partial class ScheduleEditWindow : Window
    {
        public ScheduleEditWindow()
        {
            InitializeComponent();
        }
    }
}
