using System.Windows;

namespace selriFen.WPF_View.Views
{
    /// <summary>
    /// Interaction logic for OverwriteBlockingElementsInfoWindow.xaml
    /// </summary>
    public partial class OverwriteBlockingElementsInfoWindow : Window
    {
        public OverwriteBlockingElementsInfoWindow()
        {
            InitializeComponent();
        }
    }
}
