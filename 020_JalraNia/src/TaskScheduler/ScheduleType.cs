using System.ComponentModel;

namespace JalraNia.TaskScheduler
{
    /// <summary>
    /// Each value is the character code of its description letter, so Normal is 78 ('N').
    /// </summary>
    public enum ScheduleType : ushort
    {
        [Description("N")]
        Normal = (ushort)'N' ,

        [Description("D")]
        DatabaseBackupDefault = (ushort)'D',

        [Description("F")]
        FileBackupDefault = (ushort)'F',

        // Names the callers use for the same types; NotProfile is a schedule kept outside the
        // profiles (left out of the default-schedule lookup).
        Custom = Normal,
        File = FileBackupDefault,
        LocalChanges = FileBackupDefault,
        DBBackupSchedule = DatabaseBackupDefault,
        DatabaseChanges = DatabaseBackupDefault,

        [Description("X")]
        NotProfile = (ushort)'X'
    }
}
