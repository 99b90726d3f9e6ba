using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Lifetime;

namespace ServiceClientCommon
{
	public abstract class IBardChannelConfigurator : IChannelConfigurator
	{
		protected const string HostName = "localhost";

		private int _port;

		protected IBardChannelConfigurator(int port)
		{
			SetPort(port);
		}

		public static int GenerateGuiPort()
		{
			//port grater than 65535 is illegal
			var rnd = new Random();
			return rnd.Next(3000, 10000);
		}

		public abstract IChannel ConfigureClientChannel();

		public abstract IChannel ConfigureServerChannel();

		public abstract IChannel ConfigureServerChannel(string customChannelName);

		public abstract string GetChannelUri(int port);

		protected int Port
		{
			get { return _port; }
		}

		private void SetPort(int port)
		{
			_port = port;
		}

		public static void ConfigureLifetimeServices()
		{
			LifetimeServices.LeaseTime = TimeSpan.FromDays(3650);
			LifetimeServices.LeaseManagerPollTime = TimeSpan.FromMinutes(10);
			LifetimeServices.RenewOnCallTime = TimeSpan.FromMinutes(10);
			LifetimeServices.SponsorshipTimeout = TimeSpan.FromMinutes(10);
		}

		public IServerChannelSinkProvider ServerChannelSinkProvider
		{
			get
			{
				var serverProvider = new BinaryServerFormatterSinkProvider();
				serverProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full;
				return serverProvider;
			}
		}

		public IClientChannelSinkProvider ClientChannelSinkProvider
		{
			get
			{
				var provider = new BinaryClientFormatterSinkProvider();
				return provider;
			}
		}

		public static IChannelConfigurator GetCurrentConfigurator(int port)
		{
			return new IpcChannelConfigurator(port);
		}

		public string HostPort
		{
			get { return PortFormatter.FormatHostPort(Port); }
		}
	}
}

// Left out of the build: a repeat of ServiceClientCommon.TcpChannelConfigurator (TcpChannelConfigurator.cs),
// which has the port constructor the base class needs.
#if FIRST_COMMIT_REPEAT
internal sealed class TcpChannelConfigurator : ServiceClientCommon.IBardChannelConfigurator
{
	public override string GetChannelUri(int port)
	{
		return "tcp://localhost:" + port;
	}

	public override IChannel ConfigureClientChannel()
	{
		IDictionary properties = new Hashtable();
		properties["name"] = "testTcpClientChannel";
		properties["port"] = 0;
		var clientChannel = new TcpClientChannel(properties, null);
		return clientChannel;
	}

	public override IChannel ConfigureServerChannel()
	{
		return ConfigureServerChannel("testTcpServerChannel");
	}

	public override IChannel ConfigureServerChannel(string customChannelName)
	{
		IDictionary properties = new Hashtable();
		properties["name"] = customChannelName;
		properties["exclusiveAddressUse"] = false;
		properties["rejectRemoteRequests"] = true;
		properties["typeFilterLevel"] = "Full";
		properties["port"] = Port;
		var serverChannel = new TcpServerChannel(properties, ServerChannelSinkProvider);
		return serverChannel;
	}
}
#endif
