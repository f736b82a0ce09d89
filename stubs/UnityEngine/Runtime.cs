// Stand-in for Unity's engine: Time, Screen, SystemInfo, Application, Input, Debug, PlayerPrefs, Resources (no Unity runs here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime => Host.FrameTime * timeScale;
		public static float realtimeSinceStartup => (float)Engine.realTime;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1080 by 1920 here unless the host changes w and h; Unity reports the device's
		/// actual screen size.
		/// </summary>
		internal static int w = 1080, h = 1920;
		public static int width => w;
		public static int height => h;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	/// <summary>
	/// Empty in this stub, while Unity's DeviceType has members such as Handheld and Desktop.
	/// </summary>
	public enum DeviceType { }

	public static class SystemInfo
	{
		internal static bool accelerometer;
		public static bool supportsAccelerometer => accelerometer;
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		internal static RuntimePlatform current = RuntimePlatform.Android;
		public static RuntimePlatform platform => current;
		/// <summary>
		/// Only logs the address here; Unity opens it in the device's browser or handler.
		/// </summary>
		public static void OpenURL (string url) => Debug.Log ("OpenURL: " + url);
	}

	public enum KeyCode { Escape = 27, P = 112 }

	// What the host pressed is reported during the next frame, as the device reports it to Unity.
	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode> (), down = new HashSet<KeyCode> ();
		internal static bool pointerPressed, pointerReleased, pointerDown, pointerUp;
		internal static Vector3 pointer, accel = new Vector3 (0, -1, 0);

		public static Vector3 acceleration => accel;
		public static Vector3 mousePosition => pointer;
		public static bool GetKeyDown (KeyCode key) => down.Contains (key);
		public static bool GetMouseButtonDown (int button) => button == 0 && pointerDown;
		public static bool GetMouseButtonUp (int button) => button == 0 && pointerUp;

		internal static void BeginFrame ()
		{
			down.UnionWith (pressed);
			pressed.Clear ();
			pointerDown = pointerPressed;
			pointerUp = pointerReleased;
			pointerPressed = pointerReleased = false;
		}

		internal static void EndFrame ()
		{
			down.Clear ();
			pointerDown = pointerUp = false;
		}
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogWarning (object message) => Console.WriteLine ("Warning: " + message);
	}

	public static class Resources
	{
		/// <summary>
		/// Does nothing and returns nothing in this stub; Unity starts unloading unreferenced
		/// assets and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets () { }
	}

	// Kept in one JSON file in Host.DataFolder, written on every change; values are tagged by type, as Unity keeps them.
	public static class PlayerPrefs
	{
		static readonly object gate = new object ();
		static Dictionary<string, string> values;

		static string FilePath => Path.Combine (Host.DataFolder, "PlayerPrefs.json");

		internal static void Drop ()
		{
			lock (gate) values = null;
		}

		static Dictionary<string, string> Values => values ??= File.Exists (FilePath)
			? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (FilePath))
			: new Dictionary<string, string> ();

		static string Get (string key, char type)
		{
			lock (gate) return Values.TryGetValue (key, out string v) && v[0] == type ? v.Substring (2) : null;
		}

		static void Change (Action<Dictionary<string, string>> change)
		{
			lock (gate) {
				change (Values);
				Directory.CreateDirectory (Host.DataFolder);
				File.WriteAllText (FilePath, JsonSerializer.Serialize (values));
			}
		}

		public static int GetInt (string key) => Get (key, 'i') is string s ? int.Parse (s) : 0;
		public static float GetFloat (string key) => Get (key, 'f') is string s ? float.Parse (s, CultureInfo.InvariantCulture) : 0f;
		public static string GetString (string key) => Get (key, 's') ?? "";
		public static void SetInt (string key, int value) => Change (v => v[key] = "i:" + value.ToString (CultureInfo.InvariantCulture));
		public static void SetFloat (string key, float value) => Change (v => v[key] = "f:" + value.ToString ("R", CultureInfo.InvariantCulture));
		public static void SetString (string key, string value) => Change (v => v[key] = "s:" + value);

		public static bool HasKey (string key)
		{
			lock (gate) return Values.ContainsKey (key);
		}

		public static void DeleteKey (string key) => Change (v => v.Remove (key));
		public static void DeleteAll () => Change (v => v.Clear ());
	}
}
