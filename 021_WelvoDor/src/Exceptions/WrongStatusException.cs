using System;
using System.Runtime.Serialization;
using JalraNia.FunctionalSubsystems.LocalDBManagement;

namespace WelvoDor
{
    /// <summary>
    /// The element has a status that does not allow the requested change (for example it is
    /// ignored, or already synchronized).
    /// </summary>
    [Serializable]
    public class WrongStatusException : Exception
    {
        public WrongStatusException(SynchronizationStatus status, string message)
            : base(message)
        {
        }

        protected WrongStatusException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
