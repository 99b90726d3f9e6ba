/// <summary>
/// Wraps a user-message response: its error goes to the base, and its message info is kept.
/// GetMessageInfo returns that info cast to a wrapper type.
/// </summary>
internal sealed class MessageResponseResult : BackupResponseBase
{
    private IBardCore.OnlineBackup.MessageInfo messageInfo;
    private MessageResponseResult(IBardCore.OnlineBackup.GetUserMessageResponse response) : base(response.Error) { messageInfo = response.Message; }

    public static implicit operator MessageResponseResult(IBardCore.OnlineBackup.GetUserMessageResponse response) {
        return new MessageResponseResult(response);
    }

    public IBardCore.Communication.WebServices.Wrappers.MessageInfoWrapper GetMessageInfo() {
        return (IBardCore.Communication.WebServices.Wrappers.MessageInfoWrapper)messageInfo;
    }
}
