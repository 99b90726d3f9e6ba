/*
 * Code-behind for a window holding a remote content tree, whose one button asks the tree to
 * disconnect its selected node.
 */
using System.Windows;
using System.Windows.Controls;
using JalraNia;
using selriFen.WPF_View.Views.Parts;
using WpfUtil.MoreConverters;

namespace selriFen.WPF_View.Views
{
    /// <summary>
    /// Interaction logic for RemoteContentWindow.xaml
    /// </summary>
    public partial class RemoteContentWindow : Window
    {
        public RemoteContentWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Uses remoteContentTree1 alone, with no selection state kept in the window.
        /// </summary>
        private void button3_Click(object sender, RoutedEventArgs e)
        {
            remoteContentTree1.DisconnectSelectedNodeEvent();
        }

    }
}
