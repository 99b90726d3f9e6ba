/*
 * An exception type with no fields of its own, offering empty and message constructors and marked
 * serializable.
 */
using System;
using System.Runtime.Serialization;

namespace selriFen.WPF_Model.Exceptions
{
    [Serializable]
    public class CannotAddRootException : Exception
    {
        public CannotAddRootException()
        {
        }

        public CannotAddRootException(string message) : base(message)
        {
        }

        /// <summary>
        /// Restores the message and other base Exception state from serialized data through the
        /// base constructor.
        /// </summary>
        protected CannotAddRootException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
