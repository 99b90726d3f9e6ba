using System.Windows;

namespace selriFen.WPF_VIEW.DialogBoxes
{
    /// <summary>
    /// Interaction logic for AnotherProcessUseAPIWindow.xaml
    /// </summary>
    public partial class AnotherProcessUseAPIWindow : Window
    {
        public AnotherProcessUseAPIWindow()
        {
            InitializeComponent();
        }
    }
}
