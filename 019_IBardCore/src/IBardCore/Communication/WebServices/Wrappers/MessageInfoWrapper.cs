using System;
using IBardCore.OnlineBackup;
using JalraNia.RemoteCommunication;

namespace IBardCore.Communication.WebServices.Wrappers
{
    /// <summary>
    /// Wrapper around the web service reference to IBard's MessageInfo class.
    /// As such, it is <see cref="Serializable"/>.
    /// </summary>
    [Serializable]
    public class MessageInfoWrapper : IUserMessage
    {
        /// <summary>
        /// IBard webservice's messageinfo class
        /// </summary>
        private MessageInfo _mi;

        /// <summary>
        /// Private, so wrappers are made only through the implicit conversion.
        /// </summary>
        private MessageInfoWrapper(MessageInfo mi)
        {
            _mi = mi;
        }

        /// <summary>
        /// Allows seamless convertion between <see cref="MessageInfo"/> and <see cref="MessageInfoWrapper"/>.
        /// </summary>
        /// <param name="messageInfo"><see cref="MessageInfo"/> object from IBard web service</param>
        /// <returns>Type-converted <paramref name="messageInfo"/></returns>
        public static implicit operator MessageInfoWrapper(MessageInfo messageInfo)
        {
            // A null message info still converts; reading any property of that wrapper then throws
            // NullReferenceException.
            return new MessageInfoWrapper(messageInfo);
        }

        /// <summary>
        /// Returns the general URL to download the last unread message
        /// </summary>
        public string MessageURL
        {
            get { return _mi.link; }
        }

        /// <summary>
        /// Indicates whether there is at least one unread message
        /// </summary>
        public bool HasMessage
        {
            // Read from the wrapped object on each access. HasMoreMessages reads a separate
            // service flag and is not derived from this one.
            get { return _mi.hasMess; }
        }

        /// <summary>
        /// Indicates whether more than 1 message is unread
        /// </summary>
        public bool HasMoreMessages
        {
            get { return _mi.isMore; }
        }

        /// <summary>
        /// Title of the unread message
        /// </summary>
        public string MessageTitle
        {
            get { return _mi.title; }
        }
    }
}
