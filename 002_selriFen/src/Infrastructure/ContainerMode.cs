namespace selriFen.Infrastructure
{
    /// <summary>
    /// Which registrations are being made: those of the whole run (Init) or those of a login
    /// session (AfterLogin), which a logout drops.
    /// </summary>
    public enum ContainerMode
    {
        Init,
        AfterLogin
    }
}
