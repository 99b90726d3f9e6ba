namespace CrashRecovery
{
    /// <summary>
    /// Fixed texts of the crash recovery manager.
    /// </summary>
    static class MagicStrings
    {
        public const string NoFactoryExceptionMsg = "No registered factory handles this crash recovery info type.";
    }
}
