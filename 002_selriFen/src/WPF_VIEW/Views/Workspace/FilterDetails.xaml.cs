/*
 * Code-behind for a user control that adds no behaviour; its constructor only loads the companion
 * XAML markup.
 */
namespace selriFen.WPF_View.Views.Workspace
{
    using System.Windows;
    using System.Windows.Controls;
    using IBardClient.WPF_Model.Objects;
    using selriFen.WPF_ViewModels.ViewModels.Workspace;

    /// <summary>
    /// Interaction logic for FilterDetails.xaml
    /// </summary>
    public partial class FilterDetails : UserControl
    {
        public FilterDetails()
        {
            this.InitializeComponent();
        }
    }
}
