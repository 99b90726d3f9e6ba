namespace IBardCore.Communication.Shell.Messages
{
    /// <summary>
    /// Error reply: message ID 110 and the error code as a four-byte integer.
    /// </summary>
    internal class ExceptionResponse : BasicResponse
    {
        public ExceptionResponse(RequestErrorCodes code)
            : base(110)
        {
            InternalData.WriteInt32((int)code);
        }
    }
}
