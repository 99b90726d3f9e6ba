/*
 * Two read-only flags telling whether the data provider and rsync are alive.
 */
namespace ServiceClientCommon
{
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;
    using global::Utils;

    public interface IServersAvaliabilityStateProvider
    {
        bool IsDataProviderAlive { get; }

        bool IsRsyncAlive { get; }
    }
}
