/*
 * Turns each incoming WCF restart call into a .NET event raised on the service object, so
 * subscribed code hears every request and cancellation.
 */
using System;
using System.ServiceModel;

namespace galraRix.Bootstrapper.Client.Restarting
{
    /// <summary>
    /// InstanceContextMode.Single routes every call to one shared instance, so handlers attached to
    /// it see calls from all clients.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    class RestarterService : IRestarterService
    {
        public void RequestRestart()
        {
            this.OnRestartRequested();
        }

        public void CancelRestart()
        {
            this.OnRestartCancelled();
        }

        public event EventHandler<EventArgs> RestartRequested;
        private void OnRestartRequested()
        {
            // With no subscribers the call is silently dropped.
            if (this.RestartRequested != null)
            {
                this.RestartRequested(this, EventArgs.Empty);
            }
        }


        public event EventHandler<EventArgs> RestartCancelled;
        private void OnRestartCancelled()
        {
            if (this.RestartCancelled != null)
            {
                this.RestartCancelled(this, EventArgs.Empty);
            }
        }
    }
}
