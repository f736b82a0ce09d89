// Stand-in for Unity's engine: Physics, Rigidbody, Collider, MeshCollider (no Unity runs here; no motion is integrated).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)> ();

		public static Vector3 gravity = new Vector3 (0, -9.81f, 0);

		public static void IgnoreLayerCollision (int layer1, int layer2) =>
			ignored.Add ((System.Math.Min (layer1, layer2), System.Math.Max (layer1, layer2)));
	}

	// Forces change the velocity at once, as one impulse on a body of mass 1.
	public class Rigidbody : Component
	{
		internal Vector3 velocity;
		public bool useGravity = true;

		// Pushes away from the centre, fading to nothing at the radius.
		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = transform.position - explosionPosition;
			float distance = away.Length ();
			if (distance > explosionRadius) return;
			velocity = velocity + away.Normalized () * (explosionForce * (1 - distance / explosionRadius));
		}

		public void AddForceAtPosition (Vector3 force, Vector3 position) => velocity = velocity + force;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class MeshCollider : Collider
	{
	}
}
