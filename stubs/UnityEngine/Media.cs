// Stand-in for Unity's engine: Camera, Animator, ParticleSystem, AudioSource, AudioClip, Sprite, Canvas (no Unity runs here).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TransparencySortMode { Orthographic = 1 }

	// An orthographic camera looking along +z, of size 5 (half the view's height in world units).
	public class Camera : Behaviour
	{
		const float orthographicSize = 5f;

		public TransparencySortMode transparencySortMode;

		// The enabled camera on the first active object tagged "MainCamera".
		public static Camera main => Engine.objects.Where (g => g.tag == "MainCamera" && g.activeInHierarchy)
			.Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null && c.enabled);

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			Vector3 centre = transform.position;
			float halfHeight = orthographicSize, halfWidth = orthographicSize * Screen.width / Screen.height;
			return new Vector3 (centre.x + (position.x / Screen.width * 2 - 1) * halfWidth,
				centre.y + (position.y / Screen.height * 2 - 1) * halfHeight, centre.z + position.z);
		}
	}

	// Triggers are remembered; the current state is what the host set (Host.SetAnimatorState).
	public class Animator : Behaviour
	{
		internal readonly List<string> triggers = new List<string> ();
		internal string state = "";

		public void SetTrigger (string name) => triggers.Add (name);

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) => new AnimatorStateInfo (state);
	}

	public struct AnimatorStateInfo
	{
		readonly string state;

		internal AnimatorStateInfo (string state) { this.state = state; }

		public bool IsName (string name) => name == state;
	}

	public class ParticleSystem : Component
	{
		internal bool isPlaying;

		public void Play () => isPlaying = true;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f, pitch = 1f;

		internal bool isPlaying;

		// A disabled source does not play, as in Unity.
		public void Play () => isPlaying |= enabled;
		public void Pause () => isPlaying = false;
		public void PlayOneShot (AudioClip clip, float volumeScale = 1f) => isPlaying |= enabled;
	}

	public class AudioClip : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Canvas : Behaviour
	{
		internal override bool InRect => true;
	}
}
