/*
 * One message from GetNextUserMessage: title, URL, and flags for this and further messages.
 */
namespace JalraNia.RemoteCommunication
{
    public interface IUserMessage
    {
        string MessageURL { get; }
        bool HasMessage { get; }
        bool HasMoreMessages { get; }
        string MessageTitle { get; }
    }
}
