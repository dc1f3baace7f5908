// Stands in for Area730's Android local notifications plug-in (AndroidNotifications, NotificationBuilder): keeps what is scheduled and cleared so a run can show it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Area730.Notifications
{
	public class Notification
	{
		public int Id;
		public string Title;
		public string Body;
		public string Ticker;
		public string LargeIcon;
		public string SmallIcon;
		public int Defaults;
		public bool AlertOnlyOnce;
		public bool AutoCancel;
		public TimeSpan Delay;

		public override string ToString()
		{
			return "#" + Id + " in " + Delay + ": " + Title + " - " + Body;
		}
	}

	public class NotificationBuilder
	{
		private readonly Notification notification;

		public NotificationBuilder(int id, string title, string body)
		{
			notification = new Notification { Id = id, Title = title, Body = body };
		}

		public NotificationBuilder setDefaults(int defaults) { notification.Defaults = defaults; return this; }
		public NotificationBuilder setAlertOnlyOnce(bool alertOnlyOnce) { notification.AlertOnlyOnce = alertOnlyOnce; return this; }
		public NotificationBuilder setAutoCancel(bool autoCancel) { notification.AutoCancel = autoCancel; return this; }
		public NotificationBuilder setDelay(TimeSpan delay) { notification.Delay = delay; return this; }
		public NotificationBuilder setTicker(string ticker) { notification.Ticker = ticker; return this; }
		public NotificationBuilder setLargeIcon(string icon) { notification.LargeIcon = icon; return this; }
		public NotificationBuilder setSmallIcon(string icon) { notification.SmallIcon = icon; return this; }

		public Notification build()
		{
			return notification;
		}
	}

	public static class AndroidNotifications
	{
		// Pending notifications; one with an id already pending replaces it, as the system does.
		public static readonly List<Notification> Scheduled = new List<Notification>();
		// Notifications taken away by clearAll.
		public static readonly List<Notification> Cleared = new List<Notification>();
		public static int ClearAllCount;

		/// <summary>
		/// Nothing reaches the device here: the notification is only kept in Scheduled and logged,
		/// where the plug-in hands it to Android to post after its delay.
		/// </summary>
		public static void scheduleNotification(Notification notification)
		{
			Scheduled.RemoveAll(n => n.Id == notification.Id);
			Scheduled.Add(notification);
			Debug.Log("[Notifications] scheduled " + notification);
		}

		/// <summary>
		/// Only Scheduled is emptied and its notifications are moved to Cleared; the plug-in
		/// instead cancels them on the device.
		/// </summary>
		public static void clearAll()
		{
			Cleared.AddRange(Scheduled);
			Scheduled.Clear();
			ClearAllCount++;
			Debug.Log("[Notifications] cleared all");
		}
	}
}
