using System;

namespace selriFen.WPF_Model.Services
{
    /// <summary>
    /// There is no service administrator to log on through.
    /// </summary>
    [Serializable]
    public class ServiceNotAvaliableException : Exception
    {
    }
}
