/*
 * Selects file schedules, database schedules or both, as the values 0, 1 and 2.
 */
namespace JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces
{
    public enum ScheduleTypes
    {
        FilesSchedules = 0,
        DBSchedules = 1,
        AllSchedules = 2
    }
}
