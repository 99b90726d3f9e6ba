namespace selriFen.MODEL.Lifecycle
{
    /// <summary>
    /// What a second start of the client asks of the running one (through its ClientAPI).
    /// </summary>
    public enum CliMessageType
    {
        ShowWindow,
        CloseApp
    }
}
