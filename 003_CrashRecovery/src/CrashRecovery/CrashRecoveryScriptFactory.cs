namespace CrashRecovery
{
    /// <summary>
    /// Gives the script that creates the crash recovery database.
    /// </summary>
    static class CrashRecoveryScriptFactory
    {
        public static string GetScript()
        {
            return Properties.Resources.dbCreate;
        }
    }
}
