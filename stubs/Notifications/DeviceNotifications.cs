// Stands in for the device's notification services: the push token the platform gives this device, and local
// notifications, which are kept as scheduled (nothing is shown).
using System;
using System.Collections.Generic;

/// <summary>The device's push token, and the local notifications scheduled on it, which a test or the host can read.</summary>
public static class DeviceNotifications
{
    public static readonly string PushToken = Guid.NewGuid().ToString("N");
    public static readonly List<Notification> Scheduled = new List<Notification>();

    public class Notification
    {
        public string Id;
        public DateTime FireDate;
    }

    public static void Schedule(string id, DateTime fireDate)
    {
        Scheduled.Add(new Notification { Id = id, FireDate = fireDate });
    }

    public static void Cancel(string id)
    {
        Scheduled.RemoveAll(notification => notification.Id == id);
    }
}
