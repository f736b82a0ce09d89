// Stand-in for Unity's engine: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, RectTransform (no Unity runs here).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public string name { get; internal set; }

		// As in Unity, a destroyed object equals null.
		public static bool operator == (Object a, Object b)
		{
			if (a is null) return b is null || b.destroyed;
			if (b is null) return a.destroyed;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object other) => other is Object o ? this == o : other == null && destroyed;
		public override int GetHashCode () => base.GetHashCode ();

		public static T Instantiate<T> (T original) where T : Object => Engine.Clone (original);

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T clone = Engine.Clone (original);
			Transform t = (clone as GameObject)?.transform ?? ((Component)(Object)clone).transform;
			t.position = position;
			t.rotation = rotation;
			return clone;
		}

		public static void Destroy (Object obj, float t = 0f) => Engine.Destroy (obj, t);

		public static void DontDestroyOnLoad (Object target)
		{
			// Unity ignores a non-root object here and logs a warning. This stub instead keeps the
			// object's whole root.
			Transform t = (target as GameObject)?.transform ?? ((Component)target).transform;
			while (t.parentTransform != null) t = t.parentTransform;
			t.gameObject.keep = true;
		}

		public static T[] FindObjectsOfType<T> () where T : Object =>
			Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToArray ();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true, keep;
		public string tag = "Untagged";

		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			Attach (new Transform ());
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy => !destroyed && active && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			// Only Awake is sent here, and only once per script. Unity also calls OnEnable on
			// activation and OnDisable on deactivation, which this stub never does.
			if (!was && activeInHierarchy) Engine.AwakeTree (this);
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		internal T GetComponentInChildren<T> ()
		{
			if (!activeInHierarchy) return default;
			T found = GetComponent<T> ();
			if (found != null) return found;
			foreach (Transform child in transform.children) {
				found = child.gameObject.GetComponentInChildren<T> ();
				if (found != null) return found;
			}
			return default;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			if (component.InRect) ToRect ();
			if (component is Transform) return (T)(Component)transform;
			Attach (component);
			if (activeInHierarchy) Engine.Awake (component);
			return component;
		}

		internal void Attach (Component component)
		{
			component.owner = this;
			components.Add (component);
			if (component is Transform t) transform = t;
		}

		// UI objects carry a RectTransform in place of the Transform.
		internal void ToRect ()
		{
			if (transform is RectTransform) return;
			Transform old = transform;
			RectTransform rect = new RectTransform { owner = this, localPosition = old.localPosition, rotation = old.rotation, localScale = old.localScale, parentTransform = old.parentTransform };
			rect.children.AddRange (old.children);
			foreach (Transform child in rect.children) child.parentTransform = rect;
			if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf (old)] = rect;
			components[components.IndexOf (old)] = rect;
			transform = rect;
			old.destroyed = true;
		}

		/// <summary>
		/// Matches the whole name only, while Unity's Find also takes a path such as
		/// "Parent/Child".
		/// </summary>
		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);

		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.objects.Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();

		// Calls the method on every component that has it (private too); not on inactive objects.
		public void SendMessage (string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			// When no component has the method nothing happens, whereas Unity by default logs an
			// error that the message had no receiver.
			foreach (Component c in components.ToList ())
				Engine.Call (c, methodName, value);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public string tag => owner.tag;
		public T GetComponent<T> () => owner.GetComponent<T> ();
		public T GetComponentInChildren<T> () => owner.GetComponentInChildren<T> ();

		internal virtual bool InRect => false;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke (string methodName, float time) => Engine.AddInvoke (this, methodName, time, 0f);
		public void InvokeRepeating (string methodName, float time, float repeatRate) => Engine.AddInvoke (this, methodName, time, repeatRate);
		public void CancelInvoke (string methodName) => Engine.CancelInvoke (this, methodName);
		public void StartCoroutine (IEnumerator routine) => Engine.StartCoroutine (this, routine);
		public static void print (object message) => Debug.Log (message);
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// World position: the parents' positions plus the local one (parent rotation and scale are not applied).
		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Transform parent => parentTransform;

		// Keeps the world position, as Unity's SetParent does by default.
		public void SetParent (Transform newParent)
		{
			Vector3 world = position;
			bool was = gameObject.activeInHierarchy;
			parentTransform?.children.Remove (this);
			parentTransform = newParent;
			newParent?.children.Add (this);
			position = world;
			if (!was && gameObject.activeInHierarchy) Engine.AwakeTree (gameObject);
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) => rotation = Quaternion.Mul (rotation, Quaternion.Euler (xAngle, yAngle, zAngle));
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		// With centred anchors the anchored position is the local position's x and y.
		public Vector2 anchoredPosition => new Vector2 (localPosition.x, localPosition.y);

		// With anchors together the rect's size is sizeDelta.
		public Rect rect => new Rect (sizeDelta.x, sizeDelta.y);

		internal override bool InRect => true;
	}
}
