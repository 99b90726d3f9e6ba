/*
 * Code-behind for a filter list tab that keeps the selected row scrolled into view and turns a row
 * double-click into the view model's edit command.
 */
namespace selriFen.WPF_View.Views.Workspace
{
    using System.Windows.Controls;
    using IBardClient.WPF_Model.Objects;
    using selriFen.WPF_ViewModels.ViewModels.Workspace;

    /// <summary>
    /// Interaction logic for FiltersTab.xaml
    /// </summary>
    public partial class FiltersTab : UserControl
    {
        public FiltersTab()
        {
            this.InitializeComponent();
        }

        private void FiltersListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The cast requires every list item to be a FilterVM; a cleared selection yields null.
            var dataView = (FilterVM)this.FiltersListView.SelectedItem;

            // Это нужно, чтобы автоматически прокручивать список
            // к выбранному элементу.
            this.FiltersListView.ScrollIntoView(dataView);
        }

        private void ListViewItemDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var vm = (FiltersVM)this.DataContext;
            // The index comes from the view model's selection, not from the clicked row.
            int index = vm.SelectedFilterIndex;
            vm.EditFilterCommand.Execute(index);
        }
    }
}
