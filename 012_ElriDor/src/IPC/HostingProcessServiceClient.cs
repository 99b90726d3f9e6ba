using System.ServiceModel;

namespace ElriDor.IPC
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class HostingProcessServiceClient : ClientBase<HostingProcessService>, HostingProcessService
    {

        public HostingProcessServiceClient()
        {
        }

        public HostingProcessServiceClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        public HostingProcessServiceClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public HostingProcessServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public HostingProcessServiceClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public void set_AutoDownload(bool value)
        {
            base.Channel.set_AutoDownload(value);
        }

        public bool get_AutoDownload()
        {
            return base.Channel.get_AutoDownload();
        }

        public string get_MajorUpgradePath()
        {
            return base.Channel.get_MajorUpgradePath();
        }

        public void RequestRestart()
        {
            base.Channel.RequestRestart();
        }

        public void RestartNow()
        {
            base.Channel.RestartNow();
        }

        public void CheckAndDownloadNow()
        {
            base.Channel.CheckAndDownloadNow();
        }

        public AutoUpdaterState GetState()
        {
            return base.Channel.GetState();
        }
    }
}
