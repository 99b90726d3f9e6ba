using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using galraRix.Api.Helpers;
using ServiceClientCommon;

namespace galraRix.Api
{
    /// <summary>
    /// Entry point of the API for other programs, COM clients included. It asks the service's
    /// remoting endpoint "ApiProvider" (port 9091 on this machine) for an API connection,
    /// authenticates the calling process with it, and returns the connection behind the wrapper
    /// that reports a stopped service as "host application not running".
    /// </summary>
    [ComVisible(true)]
    [Guid("E6DBAB74-9A38-4E22-B681-610BF00512EB")]
    [ClassInterface(ClassInterfaceType.None)]
    public class GalraRixFactory : IGalraRixFactory, IGalraRixFactoryV2
    {
        // Built through 027's channel configurator, whose port name the service's server channel takes.
        private static readonly string ApiProviderUri = IBardChannelConfigurator.GetCurrentConfigurator(9091).GetChannelUri(9091) + "/ApiProvider";

        private static readonly object ChannelLock = new object();

        public IGalraRix Create()
        {
            return CreateV2();
        }

        public IGalraRixV2 CreateV2()
        {
            EnsureChannel();

            var callback = new ApiCallback();
            try
            {
                var provider = (IApiProvider)Activator.GetObject(typeof(IApiProvider), ApiProviderUri);
                IGalraRixSecured api = provider.CreateApi(callback);

                // The service reads the user from the token of the process named here.
                api.StartAuthentication(Process.GetCurrentProcess().Id);
                api.FinalizeAuthentication();

                return new IGalraRixWrapperV2(api, callback);
            }
            catch (RemotingException)
            {
                throw new InvalidOperationException(TranslationHelper.Translate(Resources.HostApplicationNotRunning));
            }
        }

        /// <summary>
        /// A program that has set up remoting itself keeps its channels. Otherwise one IPC channel
        /// is registered, both to call the service and to receive its pings of the callback.
        /// </summary>
        private static void EnsureChannel()
        {
            lock (ChannelLock)
            {
                if (ChannelServices.RegisteredChannels.Length > 0)
                    return;

                IDictionary properties = new Hashtable();
                properties["portName"] = "galraRixApi_" + Guid.NewGuid().ToString("N");
                properties["exclusiveAddressUse"] = false;
                var serverProvider = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
                ChannelServices.RegisterChannel(new IpcChannel(properties, new BinaryClientFormatterSinkProvider(), serverProvider), false);
            }
        }

        /// <summary>
        /// The callback the service pings to learn whether this program still runs; it lives as
        /// long as the program.
        /// </summary>
        private sealed class ApiCallback : MarshalByRefObject, IApiCallback
        {
            public void Ping()
            {
            }

            public override object InitializeLifetimeService()
            {
                return null;
            }
        }
    }
}
