namespace IBardCore.Communication.Pipes
{
    /// <summary>
    /// What a pipe instance is doing: waiting for a client, reading requests or writing replies.
    /// </summary>
    internal enum PipeState
    {
        Disconnected,
        Connecting,
        Reading,
        Writing
    }
}
