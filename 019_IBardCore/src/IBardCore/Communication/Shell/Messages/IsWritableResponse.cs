namespace IBardCore.Communication.Shell.Messages
{
    /// <summary>
    /// Message ID 116.
    /// </summary>
    internal class IsWritableResponse : BasicBoolResponse
    {
        public IsWritableResponse(bool writable)
            : base(116, writable)
        {
        }
    }
}
