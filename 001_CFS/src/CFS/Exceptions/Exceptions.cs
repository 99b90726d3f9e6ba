/*
 * Exception types for the cached file system: an abstract base that prefixes messages with
 * localized resource text, and a subclass that carries an unrecognized internal refresh priority.
 */
using System;
using CFS.Refreshing;
using Language;

namespace CFS.Exceptions
{
    /// <summary>
    /// CachedFileSystemExceptionに関わる例外の基底クラス
    /// </summary>
    [Serializable]
    internal abstract class CachedFileSystemException : Exception
    {
        /// <summary>
        /// With no message, Exception's default text is used and the resource prefix is not added.
        /// </summary>
        protected CachedFileSystemException() { }
        /// <summary>
        /// The message becomes the resource text, " - ", then the given message.
        /// </summary>
        protected CachedFileSystemException(string message) : base(String.Format("{0} - {1}", Resource.EX_CachedFileSystemExceptionMessage, message)) { }
        protected CachedFileSystemException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    internal class UnknownInternalPriorityException : CachedFileSystemException
    {
        private InternalRefreshPriority _unknownPriority;
        internal InternalRefreshPriority UnknownPriority
        {
            get { return _unknownPriority; }
        }

        /// <summary>
        /// The message puts the priority's ToString() in parentheses after the resource text, as in
        /// "text(value)".
        /// </summary>
        public UnknownInternalPriorityException(InternalRefreshPriority priority) :
            base(String.Format("{0}({1})", Resource.EX_UnknownInternalPriorityExceptionMessage, priority.ToString()))
        {
            _unknownPriority = priority;
        }

        protected UnknownInternalPriorityException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
