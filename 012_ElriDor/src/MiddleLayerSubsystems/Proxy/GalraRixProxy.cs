using System.Net;
using JalraNia.HighLevelLogic;
using JalraNia.Proxy;

namespace MiddleLayerSubsystems.Proxy
{
    /// <summary>
    /// The proxy the service's web requests go through. LoadProxy reads the settings the client
    /// saved (from the registry, through IApplicationSettings) and SaveProxy stores the current
    /// ones; both apply them to every later web request of the process.
    /// </summary>
    public static class GalraRixProxy
    {
        private static readonly object Lock = new object();
        private static IProxyProperties _defaultProxyProperties = new ProxyProperties();
        private static IWebProxy _systemProxy;

        public static IProxyProperties DefaultProxyProperties
        {
            get
            {
                lock (Lock)
                {
                    return _defaultProxyProperties;
                }
            }
            set
            {
                lock (Lock)
                {
                    _defaultProxyProperties = value ?? new ProxyProperties();
                }
            }
        }

        public static void LoadProxy(IApplicationSettings settings)
        {
            DefaultProxyProperties = settings.ProxyProperties;
            Apply();
        }

        public static void SaveProxy(IApplicationSettings settings)
        {
            settings.ProxyProperties = DefaultProxyProperties;
            Apply();
        }

        /// <summary>
        /// Without a proxy set (or without a host) the system's proxy stays in use.
        /// </summary>
        private static void Apply()
        {
            lock (Lock)
            {
                if (_systemProxy == null)
                {
                    _systemProxy = WebRequest.DefaultWebProxy;
                }
                IProxyProperties p = _defaultProxyProperties;
                if (!p.IsProxed || string.IsNullOrEmpty(p.ProxyHost))
                {
                    WebRequest.DefaultWebProxy = _systemProxy;
                    return;
                }
                var proxy = new WebProxy(p.ProxyHost, p.ProxyPort);
                if (p.IsAuthenticationRequired)
                {
                    proxy.Credentials = new NetworkCredential(p.UserAuth, p.PasswordAuth);
                }
                WebRequest.DefaultWebProxy = proxy;
            }
        }
    }
}
