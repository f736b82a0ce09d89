using System;
using UnityEngine.iOS;

/// <summary>
/// Local reminders on the device. Each text names one kind of reminder, so cancelling by text
/// clears every pending one of that kind.
/// </summary>
public class NotificationManager {

	public static string HEALTH_RECOVERED_NOTIFICATION_TEXT = "A new heart is ready. Come back and play!";
	public static string HEALTH_FULL_NOTIFICATION_TEXT = "Your hearts are full. Time to play!";
	public static string DAILY_REWARD_NOTIFICATION_TEXT = "Your daily reward is waiting for you!";
	public static string UNLIMITED_HEARTS_END_NOTIFICATION_TEXT = "Your unlimited hearts end in 15 minutes.";

	public static void ScheduleNotification (string text, DateTime time) {
		LocalNotification notification = new LocalNotification ();
		notification.fireDate = time;
		notification.alertBody = text;
		NotificationServices.ScheduleLocalNotification (notification);
	}

	public static void CancelScheduledNotification (string text) {
		foreach (LocalNotification notification in NotificationServices.scheduledLocalNotifications) {
			if (notification.alertBody == text) {
				NotificationServices.CancelLocalNotification (notification);
			}
		}
	}
}
