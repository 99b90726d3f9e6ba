using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.RSync;

namespace IBardHighLevel
{
    /// <summary>
    /// Runs one remote action in a session of its own.
    /// </summary>
    internal static class RemoteActionRunner
    {
        public static T Perform<T>(IRSyncConnector connector, T action) where T : IRemoteAction
        {
            using (IRemoteActionSession session = connector.CreateSingleActionSession())
            {
                session.PerformAction(action);
            }
            return action;
        }
    }
}
