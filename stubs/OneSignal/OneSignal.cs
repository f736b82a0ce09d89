// Stand-in for the OneSignal push SDK: tags kept in memory, and the host side opens a notification to the registered handler.
using System.Collections.Generic;

public static class OneSignal {
	public delegate void NotificationOpened (OSNotificationOpenedResult result);

	static readonly Dictionary<string, string> tags = new Dictionary<string, string> ();
	static NotificationOpened openedHandler;

	// Host side: the tags sent so far.
	public static IReadOnlyDictionary<string, string> Tags {
		get { return tags; }
	}

	public static void SendTag (string key, string value) {
		tags [key] = value;
	}

	public static UnityBuilder StartInit (string appId) {
		return new UnityBuilder ();
	}

	// Host side: the player opens a notification carrying this data.
	public static void OpenNotification (Dictionary<string, object> additionalData) {
		OSNotificationOpenedResult result = new OSNotificationOpenedResult ();
		result.notification.payload.additionalData = additionalData;
		openedHandler?.Invoke (result);
	}

	internal static void Reset () {
		tags.Clear ();
		openedHandler = null;
	}

	public class UnityBuilder {
		NotificationOpened handler;

		public UnityBuilder HandleNotificationOpened (NotificationOpened handler) {
			this.handler = handler;
			return this;
		}

		public void EndInit () {
			openedHandler = handler;
		}
	}
}

public class OSNotificationOpenedResult {
	public OSNotification notification = new OSNotification ();
}

public class OSNotification {
	public OSNotificationPayload payload = new OSNotificationPayload ();
}

public class OSNotificationPayload {
	public Dictionary<string, object> additionalData;
}
