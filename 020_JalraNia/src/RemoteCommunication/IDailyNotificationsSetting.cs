/*
 * Three flags: daily notification by SMS, daily notification by email, and notifying the partner.
 */
namespace JalraNia.RemoteCommunication
{
    public interface IDailyNotificationsSetting
    {
        bool IsDailyNotificationBySms { get; set; }
        bool IsDailyNotificationByEmail { get; set; }
        bool NotifyPartner { get; set; }
    }
}
