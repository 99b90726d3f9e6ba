using System.ServiceModel;

namespace galraRix.Bootstrapper.Service
{
    /// <summary>
    /// Contract of the hosting process, opened on net.pipe for the service program it starts.
    /// Name, namespace and operation names make the wire actions that 012's
    /// ElriDor.IPC.HostingProcessService client sends, so both ends must keep them.
    /// </summary>
    [ServiceContract(Name = "HostingProcessService", Namespace = "http://schemas.dalnerix.pl/2012/05/galraRix/hostingProcessService")]
    public interface IHostingProcessService
    {
        bool AutoDownload
        {
            [OperationContract]
            get;
            [OperationContract]
            set;
        }

        string MajorUpgradePath
        {
            [OperationContract]
            get;
        }

        [OperationContract(IsOneWay = true)]
        void RequestRestart();

        [OperationContract(IsOneWay = true)]
        void RestartNow();

        [OperationContract(IsOneWay = true)]
        void CheckAndDownloadNow();

        [OperationContract]
        AutoUpdaterState GetState();
    }
}
