using System.ComponentModel;

namespace JalraNia.FunctionalSubsystems.DatabaseBackup
{
    /// <summary>
    /// Description values are short codes used in place of the names.
    /// </summary>
    public enum DBBackupType
    {
        [Description("d")]
        Differential,

        [Description("f")]
        Full,

        // Names the callers use for the same values.
        Incremental = Differential,
        Diff = Differential
    }

}
