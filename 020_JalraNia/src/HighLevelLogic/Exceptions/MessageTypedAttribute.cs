/*
 * Marks a class with a MessageType and finds that mark again by reflection; CollectedError reads
 * it from exception types.
 */
namespace JalraNia.HighLevelLogic.Exceptions
{
    using System;
    using Utils;

    [AttributeUsage(AttributeTargets.Class)]
    public class MessageTypedAttribute : Attribute
    {
        private MessageType messageType;

        public MessageTypedAttribute(MessageType messageType)
        {
            this.messageType = messageType;
        }

        public MessageType MessageType
        {
            get
            {
                return messageType;
            }
        }

        /// <summary>
        /// Scans GetCustomAttributes(true), so marks inherited from base classes count, and returns
        /// the first attribute whose exact type is MessageTypedAttribute, skipping subclasses.
        /// Returns null when there is none.
        /// </summary>
        public static MessageTypedAttribute GetAttributeValue(Type type)
        {
            object[] attributes = type.GetCustomAttributes(true);
            for (int i = 0; i < attributes.Length; ++i)
            {
                if (attributes[i].GetType() == typeof(MessageTypedAttribute))
                {
                    return attributes[i] as MessageTypedAttribute;
                }
            }
            return null;
        }
    }
}
