using System.ServiceModel;

namespace selriFen.IPC
{
    /// <summary>
    /// The restart service of the launcher (017's RestarterService): the same contract name and
    /// namespace, so both ends agree on the wire. Both calls are request-reply.
    /// </summary>
    [ServiceContract(Name = "RestarterService", Namespace = "http://schemas.dalnerix.pl/2012/05/galraRix/restarterService",
        ConfigurationName = "selriFen.IPC.IRestarterService")]
    public interface IRestarterService
    {
        [OperationContract]
        void RequestRestart();

        [OperationContract]
        void CancelRestart();
    }

    /// <summary>
    /// Client of the launcher's restart service; the binding comes from the endpoint
    /// configuration named by the caller (clientApp.exe.config: NetPipesIPCEndpoint), the address
    /// from the launcher's -hostingProcessServiceUri switch.
    /// </summary>
    public class RestarterServiceClient : ClientBase<IRestarterService>, IRestarterService
    {
        public RestarterServiceClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public void RequestRestart()
        {
            Channel.RequestRestart();
        }

        public void CancelRestart()
        {
            Channel.CancelRestart();
        }
    }
}
