namespace selriFen.WPF_Model.Services
{
    /// <summary>
    /// The client's sign-in state. LoginService writes Unlogged after a failed login or a logout;
    /// the tray reads NotLogged: one state under two names.
    /// </summary>
    public enum LoginState
    {
        NotLogged,
        Logging,
        Logged,
        Unlogged = NotLogged
    }
}
