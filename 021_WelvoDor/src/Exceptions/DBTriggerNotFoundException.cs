using System;
using System.Runtime.Serialization;

namespace WelvoDor
{
    /// <summary>
    /// The synchronization database has no schedule trigger with the given id.
    /// </summary>
    [Serializable]
    public class DBTriggerNotFoundException : Exception
    {
        public DBTriggerNotFoundException(long id)
            : base(string.Format("Trigger not found: {0}", id))
        {
        }

        protected DBTriggerNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
