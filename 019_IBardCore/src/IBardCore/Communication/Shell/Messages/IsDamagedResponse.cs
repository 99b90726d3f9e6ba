/*
 * Defines BasicBoolResponse, which writes a boolean as one byte (1 for true, 0 for false) after
 * the message ID, and its message-124 subclass that reports damage.
 */
namespace IBardCore.Communication.Shell.Messages
{
    internal class BasicBoolResponse : BasicResponse
    {
        protected BasicBoolResponse(byte messageId, bool value)
            : base(messageId)
        {
            InternalData.WriteByte(value ? (byte)1 : (byte)0);
        }
    }

    internal class IsDamagedResponse : BasicBoolResponse
    {
        public IsDamagedResponse(bool damaged)
            :base(124, damaged)
        { 
        }
    }
}
