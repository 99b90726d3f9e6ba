/*
 * Settable notification setting: task id, type and time as numbers, email and SMS flags, and DbId.
 */
namespace JalraNia.RemoteCommunication
{
    public interface IBackupNotificationsSetting
    {
        long TaskId { get; set; }
        int TaskType { get; set; }
        int TaskTime { get; set; }
        bool IsEmailNotification { get; set; }
        bool IsSmsNotification { get; set; }
        long DbId { get; set; }
    }
}
