/*
 * Event data holding two settable values, a restart flag and a GUI provider context, through plain
 * backing-field properties.
 */
using System;

namespace LorvaRex.TransferTasks
{
    public class QuotaExceededEventArgs : EventArgs
    {
        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        private bool restart;
        public bool Restart { get { return restart; } set { restart = value; } }
        private JalraNia.HighLevelLogic.GUI.GuiProviderContext guiContext;
        public JalraNia.HighLevelLogic.GUI.GuiProviderContext GuiContext { get { return guiContext; } set { guiContext = value; } }
    }
}
