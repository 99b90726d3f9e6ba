/*
 * Creates Remoting client and server channels, optionally names the server channel, and forms a
 * channel URI from a port.
 */
namespace ServiceClientCommon
{
    using System.Runtime.Remoting.Channels;

    public interface IChannelConfigurator
    {
        string GetChannelUri(int port);

        IChannel ConfigureClientChannel();

        IChannel ConfigureServerChannel();

        IChannel ConfigureServerChannel(string customChannelName);
    }
}
