/*
 * Action contract that runs itself against a given IRemoteActionSessionV2.
 */
using JalraNia.RemoteCommunication.Actions;

namespace JalraNia.RemoteCommunication.RSync
{
    public interface IRemoteActionV2
    {
        void Execute(IRemoteActionSessionV2 session);
    }
}
