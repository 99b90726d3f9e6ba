using System.Windows.Controls;

namespace selriFen.WPF_View.Views.Parts
{
    /// <summary>
    /// The remote folder tree with the options of what goes there (RemoteContentPanelVM).
    /// </summary>
    public partial class RemoteContentPanel : UserControl
    {
        public RemoteContentPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// After this call, selecting in the tree no longer selects the node.
        /// </summary>
        public void DisconnectSelectedNodeEvent()
        {
            RemoteTree.DisconnectSelectEvent();
        }
    }
}
