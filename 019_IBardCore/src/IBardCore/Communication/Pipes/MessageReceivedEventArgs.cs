/*
 * Pairs a received pipe message with the pipe instance it came from, so a handler sees both the
 * message and its sender.
 */
using System;

namespace IBardCore.Communication.Pipes
{
    public class MessageReceivedEventArgs : EventArgs
    {
        private PipeMessage message;
        private PipeInstance source;

        public MessageReceivedEventArgs(PipeMessage message, PipeInstance source)
        {
            this.message = message;
            this.source = source;
        }

        public PipeMessage Message { get { return message; } }

        public PipeInstance Source { get { return source; } }
    }
}
