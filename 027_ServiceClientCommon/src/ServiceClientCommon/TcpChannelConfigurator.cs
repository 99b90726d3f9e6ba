/*
 * Builds .NET Remoting TCP channels for talking to a server on this machine: a client channel, and
 * a server channel bound to the inherited Port under a given or default name. The URI always
 * points at localhost, which matches the server's refusal of remote callers.
 */
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace ServiceClientCommon
{
    internal class TcpChannelConfigurator : IBardChannelConfigurator
    {
        public TcpChannelConfigurator(int port) : base(port) { }

        public override string GetChannelUri(int port)
        {
            return "tcp://localhost:" + port;
        }

        public override IChannel ConfigureClientChannel()
        {
            IDictionary props = new Hashtable();
            props["name"] = "tcp client";
            props["port"] = 0;

            // A null sink provider makes the channel build its default sink chain instead of using
            // the inherited ClientChannelSinkProvider.
            var c = new TcpClientChannel(props, null);
            return c;
        }

        public override IChannel ConfigureServerChannel()
        {
            return this.ConfigureServerChannel("tcp server");
        }

        public override IChannel ConfigureServerChannel(string customChannelName)
        {
            IDictionary props = new Hashtable();
            props["name"] = customChannelName;
            props["priority"] = "1";
            props["exclusiveAddressUse"] = "false";
            // Makes the server drop connections that come from other machines.
            props["rejectRemoteRequests"] = true;

            props["port"] = Port;

            var c = new TcpServerChannel(props, ServerChannelSinkProvider);
            return c;
        }
    }
}
