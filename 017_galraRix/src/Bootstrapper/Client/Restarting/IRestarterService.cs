/*
 * WCF contract letting a caller ask for a restart or withdraw that request; both operations take
 * and return nothing.
 */
using System.ServiceModel;

namespace galraRix.Bootstrapper.Client.Restarting
{
    [ServiceContract(Name = "RestarterService", Namespace = "http://schemas.dalnerix.pl/2012/05/galraRix/restarterService")]
    interface IRestarterService
    {
        [OperationContract]
        void RequestRestart();

        [OperationContract]
        void CancelRestart();
    }
}
