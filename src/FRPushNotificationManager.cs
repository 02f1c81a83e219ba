using System;
using MelriLor.Core;

/// <summary>Schedules the daily missions reminder; seeing the missions moves it to the next day.</summary>
public class FRPushNotificationManager : Singleton<FRPushNotificationManager>
{
    private const string MissionsReminderId = "missions";
    private DateTime m_nextReminder;

    public void Reset()
    {
        m_nextReminder = DateTime.UtcNow.Date.AddDays(1);
        DeviceNotifications.Cancel(MissionsReminderId);
        DeviceNotifications.Schedule(MissionsReminderId, m_nextReminder);
        Log.Debug("FRPushNotificationManager | next missions reminder at {0}", m_nextReminder);
    }
}
