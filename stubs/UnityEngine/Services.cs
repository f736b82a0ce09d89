// Stand-in for Unity's scene manager, Unity Analytics, Unity Ads and iOS local notifications (no Unity runs here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		// The scene changes at the end of the frame.
		public static void LoadScene (string sceneName) => Engine.pendingScene = sceneName;

		public static Scene GetActiveScene () => new Scene { name = Engine.scene };
	}
}

namespace UnityEngine.Analytics
{
	// Every event is logged and kept (Host.Analytics).
	public static class Analytics
	{
		internal static readonly List<string> events = new List<string> ();

		static void Record (string line)
		{
			lock (events) events.Add (line);
			Debug.Log ("Analytics: " + line);
		}

		public static void CustomEvent (string customEventName, IDictionary<string, object> eventData) =>
			Record (customEventName + ": " + string.Join (", ", eventData.Select (p => p.Key + "=" + Convert.ToString (p.Value, CultureInfo.InvariantCulture))));

		public static void Transaction (string productId, decimal amount, string currency) =>
			Record ("Transaction: " + productId + " " + amount.ToString (CultureInfo.InvariantCulture) + " " + currency);
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	// Ready unless the host says otherwise (Host.AdsReady); a shown ad finishes at once.
	public static class Advertisement
	{
		internal static bool ready = true;

		public static bool IsReady (string placementId) => ready;

		public static void Show (string placementId, ShowOptions showOptions = null)
		{
			Debug.Log ("Ad shown: " + placementId);
			showOptions?.resultCallback?.Invoke (ready ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}

namespace UnityEngine.iOS
{
	public sealed class LocalNotification
	{
		public DateTime fireDate;
		public string alertBody;
	}

	// The device's list of scheduled notifications.
	public static class NotificationServices
	{
		internal static readonly List<LocalNotification> scheduled = new List<LocalNotification> ();

		public static LocalNotification[] scheduledLocalNotifications => scheduled.ToArray ();

		public static void ScheduleLocalNotification (LocalNotification notification) => scheduled.Add (notification);

		public static void CancelLocalNotification (LocalNotification notification) => scheduled.Remove (notification);
	}
}
