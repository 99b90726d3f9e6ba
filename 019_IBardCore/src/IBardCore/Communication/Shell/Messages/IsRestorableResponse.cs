namespace IBardCore.Communication.Shell.Messages
{
    /// <summary>
    /// Message ID 117.
    /// </summary>
    internal class IsRestorableResponse : BasicBoolResponse
    {
        public IsRestorableResponse(bool restorable)
            : base(117, restorable)
        {
        }
    }
}
