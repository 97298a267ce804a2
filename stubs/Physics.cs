// Stand-in for Unity's physics and camera (UnityEngine). Physics is not rebuilt: a Rigidbody keeps what it is
// given and moves nothing, and a raycast tests sphere colliders. The camera is a real perspective projection.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity, angularVelocity, force, torque;
		public bool freezeRotation, asleep;

		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force)
		{
			this.force += force;
			asleep = false;
		}

		public void AddTorque (float x, float y, float z) => torque += new Vector3 (x, y, z);
		public void Sleep () => asleep = true;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		// The nearest sphere collider that the ray meets on a layer that the mask allows.
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = default;
			foreach (var sphere in Engine.objects.Where (o => (layerMask & 1 << o.layer) != 0).Select (o => o.GetComponent<SphereCollider> ())) {
				if (sphere == null)
					continue;
				var offset = ray.origin - sphere.transform.position;
				float b = Vector3.Dot (offset, ray.direction);
				float d = b * b - Vector3.Dot (offset, offset) + sphere.radius * sphere.radius;
				float t = -b - MathF.Sqrt (d);
				if (d >= 0 && t >= 0 && t <= distance && (hit.collider == null || t < hit.distance))
					hit = new RaycastHit { collider = sphere, distance = t };
			}
			return hit.collider != null;
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	// A perspective camera at its transform, looking along +z.
	public class Camera : Component
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f;
		public static Camera main => Engine.objects.Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null);
		public static Camera mainCamera => main;

		// The point at depth 1 in front of the camera that the screen point shows.
		Vector3 Through (Vector3 point)
		{
			float h = MathF.Tan (fieldOfView * MathF.PI / 360);
			return new Vector3 ((2 * point.x / Screen.width - 1) * h * Screen.width / Screen.height, (2 * point.y / Screen.height - 1) * h, 1);
		}

		public Ray ScreenPointToRay (Vector3 point) => new Ray (transform.position + Through (point) * nearClipPlane, Through (point));
		public Vector3 ScreenToWorldPoint (Vector3 point) => transform.position + Through (point) * point.z;
	}
}
