namespace IBardCore.Communication.Shell.Messages
{
    /// <summary>
    /// Reply with message ID 125 carrying a chunk of file data: the rest of the message is the bytes.
    /// An empty chunk acknowledges the start of a chunk transfer.
    /// </summary>
    internal class GetFileChunkResponse : BasicResponse
    {
        public GetFileChunkResponse(byte[] chunk)
            : base(125)
        {
            InternalData.WriteByteArray(chunk);
        }
    }
}
