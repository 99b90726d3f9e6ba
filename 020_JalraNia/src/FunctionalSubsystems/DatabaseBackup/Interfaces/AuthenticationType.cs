namespace JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces
{
    /// <summary>
    /// WindowsNT uses the process identity; UserPassword uses a SQL login.
    /// </summary>
    public enum AuthenticationType
    {
        WindowsNT = 0,
        UserPassword = 1
    }
}
