// Stand-in for Unity's engine: the player loop (objects, Awake/Start/Update, Invoke, coroutines, Destroy, scene loads) (no Unity runs here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		const double Eps = 1e-5;

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static double time, realTime;
		internal static int frame;
		internal static string scene = "", pendingScene;

		class Pending { public MonoBehaviour target; public string method; public double due; public float rate; }
		class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; }

		static readonly List<Pending> invokes = new List<Pending> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly List<(Object obj, double due)> doomed = new List<(Object, double)> ();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();

		internal static void Clear ()
		{
			foreach (GameObject g in objects.ToList ()) Kill (g);
			objects.Clear ();
			invokes.Clear ();
			routines.Clear ();
			doomed.Clear ();
			time = realTime = 0;
			frame = 0;
			scene = "";
			pendingScene = null;
		}

		internal static void Frame ()
		{
			frame++;
			realTime += Host.FrameTime;
			time += Host.FrameTime * Time.timeScale;
			Input.BeginFrame ();

			foreach (MonoBehaviour m in Live ())
				if (m.awoken && !m.started && Runs (m)) {
					m.started = true;
					Call (m, "Start");
				}
			foreach (MonoBehaviour m in Live ())
				if (m.started && Runs (m)) Call (m, "Update");

			foreach (Pending p in invokes.Where (p => p.due <= time + Eps).OrderBy (p => p.due).ToList ()) {
				if (!invokes.Contains (p)) continue;
				if (p.target.destroyed || p.rate <= 0) invokes.Remove (p);
				else p.due += p.rate;
				if (!p.target.destroyed) Call (p.target, p.method);
			}

			foreach (Routine r in routines.ToList ()) {
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove (r);
				else if (r.frame < frame) {
					(r.body.Current as WWW)?.Wait ();
					// Any yielded value other than a WWW is ignored, and the routine resumes on
					// the next frame, unlike Unity, where a yielded WaitForSeconds holds the
					// routine until that time has passed.
					if (!Step (r)) routines.Remove (r);
				}
			}

			foreach (var d in doomed.Where (d => d.due <= time + Eps).ToList ()) {
				doomed.Remove (d);
				Kill (d.obj);
			}

			if (pendingScene != null) {
				foreach (GameObject g in objects.Where (g => g.transform.parentTransform == null && !g.keep).ToList ()) Kill (g);
				scene = pendingScene;
				pendingScene = null;
			}
			Input.EndFrame ();
		}

		static List<MonoBehaviour> Live () => objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();

		// A message Unity sends every running script (OnApplicationPause, OnApplicationQuit).
		internal static void Broadcast (string name, object arg = null)
		{
			foreach (MonoBehaviour m in Live ())
				if (Runs (m)) Call (m, name, arg);
		}

		static bool Runs (MonoBehaviour m) => m.enabled && !m.destroyed && m.gameObject.activeInHierarchy;

		internal static void AwakeTree (GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components.ToList ()) Awake (c);
			foreach (Transform child in g.transform.children.ToList ()) AwakeTree (child.gameObject);
		}

		internal static void Awake (Component c)
		{
			if (c is MonoBehaviour m && !m.awoken) {
				m.awoken = true;
				Call (m, "Awake");
			}
		}

		// Calls a method by name (private too), with the argument when it takes one; errors are logged, as Unity does.
		internal static void Call (Component c, string name, object arg = null)
		{
			MethodInfo one = Method (c.GetType (), name, 1), none = Method (c.GetType (), name, 0);
			MethodInfo m = arg != null && one != null ? one : none ?? one;
			if (m == null) return;
			try {
				m.Invoke (c, m == one ? new[] { arg } : null);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
			}
		}

		static MethodInfo Method (Type type, string name, int count)
		{
			if (methods.TryGetValue ((type, name, count), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods (BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == count);
			return methods[(type, name, count)] = found;
		}

		internal static void AddInvoke (MonoBehaviour target, string method, float delay, float rate) =>
			invokes.Add (new Pending { target = target, method = method, due = time + delay, rate = rate });

		internal static void CancelInvoke (MonoBehaviour target, string method) =>
			invokes.RemoveAll (p => ReferenceEquals (p.target, target) && p.method == method);

		// Runs to the first yield at once; then resumes once a frame (a yielded WWW first finishes its request).
		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Step (r)) routines.Add (r);
		}

		static bool Step (Routine r)
		{
			r.frame = frame;
			try {
				return r.body.MoveNext ();
			} catch (Exception e) {
				Console.Error.WriteLine (e);
				return false;
			}
		}

		// Destroyed at the end of the frame, or once the scaled delay has passed.
		internal static void Destroy (Object obj, float delay)
		{
			if (obj is not null) doomed.Add ((obj, delay > 0 ? time + delay : double.MinValue));
		}

		static void Kill (Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g) {
				foreach (Transform child in g.transform.children.ToList ()) Kill (child.gameObject);
				g.transform.parentTransform?.children.Remove (g.transform);
				objects.Remove (g);
				// No OnDisable or OnDestroy message reaches the scripts, unlike Unity, which calls
				// OnDestroy on each script of a destroyed object.
				foreach (Component c in g.components) c.destroyed = true;
			} else if (o is Component c) {
				c.gameObject.components.Remove (c);
			}
			o.destroyed = true;
		}

		// Clones the object with its children and components; references into the cloned tree point at the clones.
		internal static T Clone<T> (T original) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> (ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree (source, map);
			copy.name = source.name + "(Clone)";
			// Only public instance fields are carried over. Values other than engine objects,
			// arrays and generic lists are shared with the original, not copied. Unity's
			// Instantiate also copies private [SerializeField] fields and gives the clone its own
			// copy of each serializable class value.
			foreach (var pair in map.ToList ())
				if (pair.Key is Component c)
					foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public))
						f.SetValue (pair.Value, Remap (f.GetValue (c), map));
			copy.transform.position = source.transform.position;
			AwakeTree (copy);
			return (T)map[original];
		}

		static GameObject CloneTree (GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject (source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			if (source.transform is RectTransform) copy.ToRect ();
			foreach (Component c in source.components) {
				Component clone = c is Transform ? copy.transform : (Component)Activator.CreateInstance (c.GetType (), true);
				if (clone != copy.transform) copy.Attach (clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children) {
				Transform t = CloneTree (child.gameObject, map).transform;
				t.parentTransform = copy.transform;
				copy.transform.children.Add (t);
			}
			return copy;
		}

		static object Remap (object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue (o, out Object mapped) ? mapped : o;
			if (value is Array array) {
				Array copy = (Array)array.Clone ();
				for (int i = 0; i < copy.Length; i++) copy.SetValue (Remap (array.GetValue (i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType ().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in list) copy.Add (Remap (item, map));
				return copy;
			}
			return value;
		}
	}
}
