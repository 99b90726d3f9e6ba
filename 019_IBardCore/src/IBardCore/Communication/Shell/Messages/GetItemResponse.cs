namespace IBardCore.Communication.Shell.Messages
{
  /// <summary>
  /// Response with data about a single element: name, special type flag and items count.
  /// </summary>
  internal class GetItemResponse : BasicResponse
  {
    public GetItemResponse(byte messageID, PidlData item)
      : base(messageID) {
      // The body carries only what WritePidl writes: id, special flag and name.
      InternalData.WritePidl(item);
    }

  }
}
