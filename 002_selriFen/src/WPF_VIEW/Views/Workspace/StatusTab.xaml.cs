/*
 * Code-behind that, once the XAML has loaded, places a table into StatusList's resources mapping
 * each status type to an icon resource key.
 */
using System.Windows.Controls;
using System.Windows.Media.Animation;
using selriFen.VIEW_MODEL.Parts;
using selriFen.WPF_VIEW.Helpers;

namespace selriFen.WPF_View.Views.Workspace
{
    public partial class StatusTab
    {
        public StatusTab()
        {
            InitializeComponent();

            // Five status types are mapped to icon resource names; a status type not listed here
            // has no entry.
            var statusTypeImageMappings = new StatusTypeImageMappings
                                                 {
                                                     new StatusTypeImageMapping(Utils.StatusTypes.Waiting, "WaitingStatusIco"),
                                                     new StatusTypeImageMapping(Utils.StatusTypes.Transfer, "TransferStatusIco"),
                                                     new StatusTypeImageMapping(Utils.StatusTypes.Pause, "PauseStatusIco"),
                                                     new StatusTypeImageMapping(Utils.StatusTypes.Counting, "CountingStatusIco"),
                                                     new StatusTypeImageMapping(Utils.StatusTypes.Connection, "ConnectionStatusIco")
                                                 };


            // Added after InitializeComponent because StatusList exists only once the XAML has
            // loaded.
            StatusList.Resources.Add("StatusTypeImageMappings", statusTypeImageMappings);
        }
    }
}
