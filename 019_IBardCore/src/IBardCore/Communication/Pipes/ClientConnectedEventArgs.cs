/*
 * Carries the pipe instance that has just connected to handlers of a client-connected event.
 */
using System;

namespace IBardCore.Communication.Pipes
{
    public class ClientConnectedEventArgs : EventArgs
    {
        private PipeInstance connectedClient;

        public ClientConnectedEventArgs(PipeInstance client) { connectedClient = client; }

        public PipeInstance ConnectedClient { get { return connectedClient; } }
    }
}
