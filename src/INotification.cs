/*
 * Notification contract with an on/off switch, service registration and a daily reminder set from
 * a double time value.
 */
using BrataRen.Framework.Services;

public interface INotification : IProvider
{
    void Init();
    bool isEnabled { get; set; }
    
    /// <summary>
    /// Registration for the notification service and setting of the device token
    /// </summary>
    void RegisterNotificationService();

    /// <summary>
    /// Sending daily reminder notifications.
    /// </summary>
    /// <param name="time">The time</param>
    void SetDailyLevelNotifications(double time);
}
