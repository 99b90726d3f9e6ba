using System;
using JalraNia.Proxy;

namespace MiddleLayerSubsystems.Proxy
{
    /// <summary>
    /// Proxy settings as the client edits them and the service keeps them (in the registry,
    /// serialized, through IApplicationSettings).
    /// </summary>
    [Serializable]
    public class ProxyProperties : IProxyProperties
    {
        public bool IsAuthenticationRequired { get; set; }

        public bool IsProxed { get; set; }

        public string PasswordAuth { get; set; }

        public string ProxyHost { get; set; }

        public int ProxyPort { get; set; }

        public string UserAuth { get; set; }
    }
}
