/*
 * Application settings: the proxy properties and run-at-startup flag are read-write, and the
 * installation path is read-only.
 */
using JalraNia.Proxy;

namespace JalraNia.HighLevelLogic
{
    public interface IApplicationSettings
    {
        IProxyProperties ProxyProperties { get; set; }
        bool IsRunningAtStartup { get; set; }
        string InstallationPath { get; }
    }
}
