/*
 * Declares a factory that builds a secured API connection around a client-supplied callback.
 */
using System.Runtime.Remoting;

namespace galraRix.Api
{
    public interface IApiProvider
    {
        IGalraRixSecured CreateApi(IApiCallback callback);
    }
}
