/*
 * Code-behind for a WPF user control that turns a double-click on a list item into the view
 * model's edit-schedule command.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using selriFen.WPF_ViewModels.ViewModels.Workspace;

namespace selriFen.WPF_View.Views.Workspace
{
    public partial class SchedulesTab : UserControl
    {
        public SchedulesTab()
        {
            InitializeComponent();
        }

        private void ListViewItemDoubleClick(object sender, MouseButtonEventArgs e) {
            var vm = (SchedulesVM)this.DataContext;
            var selectedScheduleIndex = vm.SelectedScheduleIndex;
            // The view model's current SelectedScheduleIndex is passed as the command parameter,
            // so the edit uses that index.
            vm.EditScheduleCommand.Execute(selectedScheduleIndex);
        }
    }
}
