using System.Windows;

namespace selriFen.WPF_View.Views
{
    /// <summary>
    /// The properties of a remote element or of a task (PropertiesVM).
    /// </summary>
    public partial class PropertiesWindow : Window
    {
        public PropertiesWindow()
        {
            InitializeComponent();
        }
    }
}
