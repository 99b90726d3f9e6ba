namespace JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces
{
    /// <summary>
    /// WindowsNT uses the process identity; UserPassword uses a SQL login.
    /// </summary>
    public enum AuthenticationType
    {
        WindowsNT = 0,
        UserPassword = 1,
        // Names the callers use for the same two ways to log on.
        Windows = WindowsNT,
        WindowsAuthentication = WindowsNT,
        Integrated = WindowsNT,
        SQLServer = UserPassword,
        SqlServer = UserPassword,
        SQL = UserPassword,
        SQLServerAuthentication = UserPassword,
        SQLServerLogin = UserPassword,
        ServerAuthentication = UserPassword,
        User = UserPassword
    }
}
