using System;

namespace galraRix.Bootstrapper.Client.ServiceStarting
{
    /// <summary>
    /// The service is not installed, so the client can't be given one.
    /// </summary>
    [Serializable]
    public class IB24ServiceNotFoundException : Exception
    {
        public IB24ServiceNotFoundException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Starting the service elevated failed, was declined, or ended with a non-zero exit code.
    /// </summary>
    [Serializable]
    public class ServiceStartException : Exception
    {
        public ServiceStartException()
            : base("Service start failed")
        {
        }
    }
}
