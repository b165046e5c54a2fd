// Stand-in for the Unity engine's ray casting: Physics.Raycast against BoxColliders, Ray, RaycastHit.
using System;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) => origin + direction * distance;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		public const int AllLayers = -1;
		public static bool Raycast(Ray ray, float distance, int layerMask = AllLayers) => Raycast(ray, out _, distance, layerMask);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, Mathf.Infinity, AllLayers);
		/// <summary>
		/// The nearest enabled BoxCollider of an active live object on a layer in the mask whose box
		/// (position + center, size times lossy scale, unrotated) the ray meets within distance.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask = AllLayers)
		{
			hitInfo = default;
			float best = float.PositiveInfinity;
			foreach (GameObject go in World.LiveObjects())
			{
				if ((layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_components)
				{
					if (!(c is BoxCollider box) || !box.enabled || box.m_destroyed) continue;
					Vector3 scale = go.transform.lossyScale;
					Vector3 centre = go.transform.position + Vector3.Scale(box.center, scale);
					Vector3 half = Vector3.Scale(box.size, scale) * 0.5f;
					if (Enter(ray, centre, half, distance, out float d) && d < best)
					{
						best = d;
						hitInfo = new RaycastHit { collider = box, distance = d, point = ray.GetPoint(d) };
					}
				}
			}
			return hitInfo.collider != null;
		}
		/// <summary>Distance at which the ray enters the axis-aligned box (0 when it starts inside), if within maxDistance.</summary>
		static bool Enter(Ray ray, Vector3 centre, Vector3 half, float maxDistance, out float enter)
		{
			float tMin = 0f, tMax = maxDistance;
			enter = 0f;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i], lo = centre[i] - Math.Abs(half[i]), hi = centre[i] + Math.Abs(half[i]);
				if (Math.Abs(d) < 1e-8f)
				{
					if (o < lo || o > hi) return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2) (t1, t2) = (t2, t1);
				tMin = Math.Max(tMin, t1);
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax) return false;
			}
			enter = tMin;
			return true;
		}
	}
}
