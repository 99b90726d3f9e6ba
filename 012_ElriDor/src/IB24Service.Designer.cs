using System.ServiceProcess;

namespace ElriDor
{
    public partial class IB24Service : ServiceBase
    {
        private System.ComponentModel.IContainer components = null;

        public IB24Service()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            RequestAdditionalTime(3000);
        }

        protected override bool OnPowerEvent(PowerBroadcastStatus powerStatus)
        {
            if (Utils.Logger.IsInitialized)
            {
                Utils.Logger.WriteText(powerStatus.ToString());
            }

            return base.OnPowerEvent(powerStatus);
        }        

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            CanHandlePowerEvent = true;
            ServiceName = "IB24Service";
        }

        #endregion
    }
}
