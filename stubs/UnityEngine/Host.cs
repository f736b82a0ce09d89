// Stand-in for the Unity player itself: what the engine does and the game never calls (run frames, input, device settings, pausing and quitting the app, reset).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		// PlayerPrefs (and the cloud stand-in) keep their files here.
		public static string DataFolder { get; set; } =
			Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "UnityStandIn");

		// Unscaled seconds per frame.
		public static float FrameTime = 0.02f;

		public static void Reset (string dataFolder = null)
		{
			Engine.Clear ();
			Time.timeScale = 1f;
			Physics.gravity = new Vector3 (0, -9.81f, 0);
			Physics.ignored.Clear ();
			Application.current = RuntimePlatform.Android;
			SetScreen (1080, 1920);
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			Input.pressed.Clear ();
			Input.down.Clear ();
			Input.pointerPressed = Input.pointerReleased = Input.pointerDown = Input.pointerUp = false;
			Input.pointer = Vector3.zero;
			Input.accel = new Vector3 (0, -1, 0);
			SystemInfo.accelerometer = false;
			Random.generator = new System.Random (0);
			iOS.NotificationServices.scheduled.Clear ();
			lock (UnityEngine.Analytics.Analytics.events) UnityEngine.Analytics.Analytics.events.Clear ();
			AdsReady = true;
			if (dataFolder != null) DataFolder = dataFolder;
			PlayerPrefs.Drop ();
			Soomla.Store.SoomlaStore.Reset ();
			Trollpants.CloudOnce.Cloud.Reset ();
			FyberPlugin.Fyber.Reset ();
			global::DeveloperInterface.Reset ();
			global::OneSignal.Reset ();
		}

		// Makes `name` the active scene at once, destroying nothing (a test opening a scene).
		public static void SetScene (string name) => Engine.scene = name;

		// One frame: Start for new scripts, Update, due invokes, coroutines, destroys, then a requested scene load.
		public static void Frame () => Engine.Frame ();

		// Frames of FrameTime until that much unscaled time has passed.
		public static void Run (float seconds)
		{
			for (int n = (int)Math.Ceiling (seconds / FrameTime - 1e-4); n > 0; n--) Engine.Frame ();
		}

		// GetKeyDown(key) is true during the next frame only.
		public static void PressKey (KeyCode key) => Input.pressed.Add (key);

		// Mouse button 0: GetMouseButtonDown on the next frame, GetMouseButtonUp on the frame after release.
		public static void PointerDown (Vector3 screenPosition)
		{
			Input.pointer = screenPosition;
			Input.pointerPressed = true;
		}

		public static void PointerMove (Vector3 screenPosition) => Input.pointer = screenPosition;

		public static void PointerUp () => Input.pointerReleased = true;

		// The player leaves the app (OnApplicationPause(true)), or closes it (OnApplicationQuit).
		public static void Pause () => Engine.Broadcast ("OnApplicationPause", true);
		public static void Quit () => Engine.Broadcast ("OnApplicationQuit");

		public static RuntimePlatform Platform { set => Application.current = value; }

		public static void SetScreen (int w, int h)
		{
			Screen.w = w;
			Screen.h = h;
		}

		public static Vector3 Acceleration { set => Input.accel = value; }

		public static bool SupportsAccelerometer { set => SystemInfo.accelerometer = value; }

		// Analytics events as logged: "name: key=value, ..." and "Transaction: product amount currency".
		public static IReadOnlyList<string> Analytics {
			get { lock (UnityEngine.Analytics.Analytics.events) return UnityEngine.Analytics.Analytics.events.ToList (); }
		}

		// Whether Unity Ads has an ad ready (a shown ad then finishes; otherwise it fails).
		public static bool AdsReady { get => Advertisements.Advertisement.ready; set => Advertisements.Advertisement.ready = value; }

		// Every trigger set on the animator, in order.
		public static IReadOnlyList<string> Triggers (Animator animator) => animator.triggers.ToList ();

		// The state GetCurrentAnimatorStateInfo(0).IsName answers for.
		public static void SetAnimatorState (Animator animator, string state) => animator.state = state;

		// The velocity the forces have given the body.
		public static Vector3 Velocity (Rigidbody body) => body.velocity;

		// Whether Play (or a source's PlayOneShot) was called and, for a source, not paused since.
		public static bool Playing (ParticleSystem particles) => particles.isPlaying;
		public static bool Playing (AudioSource source) => source.isPlaying;
	}
}
