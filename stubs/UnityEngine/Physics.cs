// A stand-in for the Unity engine, not Unity: ray casts against box colliders and one perspective
// camera. Nothing is rendered.
using System;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast (Ray ray, out RaycastHit hitInfo) => Raycast (ray.origin, ray.direction, out hitInfo);

		// The nearest enabled box collider (its object's renderer bounds) that the ray enters within
		// maxDistance; a box that holds the origin is skipped.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = new RaycastHit ();
			Vector3 d = direction.normalized;
			foreach (GameObject o in Engine.objects) {
				BoxCollider collider = o.GetComponent<BoxCollider> ();
				if (!collider || !collider.enabled)
					continue;
				Bounds box = o.GetComponent<Renderer> ().bounds;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				Vector3 normal = new Vector3 ();
				for (int i = 0; i < 3; i++) {
					if (d [i] == 0) {
						if (origin [i] < box.min [i] || origin [i] > box.max [i])
							exit = float.NegativeInfinity;
						continue;
					}
					float near = ((d [i] > 0 ? box.min [i] : box.max [i]) - origin [i]) / d [i];
					float far = ((d [i] > 0 ? box.max [i] : box.min [i]) - origin [i]) / d [i];
					if (near > enter) {
						enter = near;
						normal = new Vector3 (i == 0 ? -Math.Sign (d.x) : 0, i == 1 ? -Math.Sign (d.y) : 0, i == 2 ? -Math.Sign (d.z) : 0);
					}
					exit = Math.Min (exit, far);
				}
				if (enter > exit || enter < 0 || enter > maxDistance || (hitInfo.collider && enter >= hitInfo.distance))
					continue;
				hitInfo = new RaycastHit { collider = collider, normal = normal, point = origin + d * enter, distance = enter };
			}
			return hitInfo.collider;
		}
	}

	// A perspective camera with a 60 degree vertical field of view over the whole screen.
	public class Camera : Component
	{
		public static Camera main => Engine.objects.Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c);

		// Pixels per unit at unit depth.
		static float focal => Screen.height / 2f / MathF.Tan (MathF.PI / 6);

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 v = transform.rotation.inverse * (position - transform.position);
			return new Vector3 (Screen.width / 2f + v.x / v.z * focal, Screen.height / 2f + v.y / v.z * focal, v.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 position) => transform.position + transform.rotation *
			new Vector3 ((position.x - Screen.width / 2f) / focal * position.z, (position.y - Screen.height / 2f) / focal * position.z, position.z);

		public Ray ScreenPointToRay (Vector3 position) =>
			new Ray (transform.position, ScreenToWorldPoint (new Vector3 (position.x, position.y, 1)) - transform.position);
	}
}
