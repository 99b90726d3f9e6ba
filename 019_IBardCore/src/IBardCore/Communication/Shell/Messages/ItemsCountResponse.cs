namespace IBardCore.Communication.Shell.Messages
{
  /// <summary>
  /// Response with amount of files in opened dir.
  /// </summary>
  internal class ItemsCountResponse : BasicResponse
  {
    /// <summary>
    /// The body is message id 5 followed by the count as a four-byte little-endian integer.
    /// </summary>
    public ItemsCountResponse(int itemsCount)
      : base(5)
    {
      InternalData.WriteInt32(itemsCount);
    }
  }
}
