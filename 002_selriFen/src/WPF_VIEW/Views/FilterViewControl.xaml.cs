/*
 * Code-behind for a user control that adds no behaviour of its own; its constructor only loads the
 * companion XAML markup.
 */
namespace selriFen.WPF_View.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using selriFen.WPF_ViewModels.ViewModels;
    using IBardClient.WPF_Model.Objects;

    /// <summary>
    /// Interaction logic for FilterViewControl.xaml
    /// </summary>
    public partial class FilterViewControl : UserControl
    {
        public FilterViewControl()
        {
            InitializeComponent();
        }
    }
}
