/*
 * Carries the pipe instance that disconnected and the exception that ended its connection, which
 * is null when there was none.
 */
using System;

namespace IBardCore.Communication.Pipes
{
    public class ClientDisconnectedEventArgs : EventArgs
    {
        private PipeInstance disconnectedClient;
        private Exception disconnectionCause;

        public ClientDisconnectedEventArgs(PipeInstance client, Exception e) { disconnectedClient = client;
            disconnectionCause = e;
        }

        public Exception DisconnectionCause { get { return disconnectionCause; } }

        /// <summary>
        /// True only when a cause was supplied; a null exception means the client left without an
        /// error.
        /// </summary>
        public bool HasDisconnectedWithException { get { return disconnectionCause != null; } }

        public PipeInstance DisconnectedClient { get { return disconnectedClient; } }
    }
}
