/*
 * A WCF service holds one auto-updater state object and turns remote restart, restart-now and
 * check-and-download calls into events for the hosting code. One instance serves every call, and
 * ConcurrencyMode.Multiple lets calls run on several threads at once, so the event handlers can
 * run concurrently. AutoUpdaterState is the data contract that GetState returns. Setting
 * AutoDownload raises PropertyChanged.
 */
namespace galraRix.Bootstrapper.Service
{
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [DataContract]
    public class AutoUpdaterState
    {
        [DataMember]
        public int DownloadProgress { get; set; }
        [DataMember]
        public Version NewestVersion { get; set; }
        [DataMember]
        public DateTime LastCheck { get; set; }
        [DataMember]
        public HostingProcessState State { get; set; }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, 
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class HostingProcessService : IHostingProcessService
    {

        private bool _autoDownload;

        public HostingProcessService()
        {
            State = new AutoUpdaterState();
            // This goes through the setter, so PropertyChanged is raised during construction, when
            // no handler can be attached yet.
            AutoDownload = true;
        }

        public AutoUpdaterState State { get; private set; }

        public void RequestRestart()
        {
            OnRestartRequested(this, EventArgs.Empty);
        }

        public void RestartNow()
        {
            OnRestartNow(this, EventArgs.Empty);
        }

        public void CheckAndDownloadNow()
        {
            OnCheckAndDownloadNow(this, EventArgs.Empty);
        }

        public bool AutoDownload 
        { 
            get
            {
                return _autoDownload;
            }

            set
            {
                _autoDownload = value;
                OnPropertyChanged();
            }
        }

        public AutoUpdaterState GetState()
        {
            // Returns the shared instance rather than a new one, so in-process callers see later
            // changes made to it.
            return State;
        }

        public string MajorUpgradePath
        {
            get;
            // Only code in the same assembly can set it.
            internal set;
        }

        public event EventHandler<EventArgs> RestartRequested;

        private void OnRestartRequested(object sender, EventArgs eventArgs)
        {
            // With no subscriber the request is dropped without notice. The sender passed on is
            // the service itself.
            if (RestartRequested != null)
            {
                RestartRequested(sender, eventArgs);
            }
        }

        public event EventHandler<EventArgs> RestartNowRequested;

        private void OnRestartNow(object sender, EventArgs eventArgs)
        {
            if (RestartNowRequested != null)
            {
                RestartNowRequested(sender, eventArgs);
            }   
        }

        public event EventHandler<EventArgs> CheckAndDownloadNowAction;

        private void OnCheckAndDownloadNow(object sender, EventArgs eventArgs)
        {
            if (CheckAndDownloadNowAction != null) 
            {
                CheckAndDownloadNowAction(sender, eventArgs);
            }
        }
        
        public event EventHandler<EventArgs> PropertyChanged;

        private void OnPropertyChanged()
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, EventArgs.Empty);
            }
        }
    }
}
