// Stand-in for Unity's colliders: no physics simulation runs. CharacterController.Move moves the
// transform and stops at (or slides along) the active box colliders, as a capsule standing upright;
// BoxCollider.Raycast tests a ray against the box (in its object's space).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { hitInfo = default(RaycastHit); return false; }
	}

	public class BoxCollider : Collider
	{
		static readonly List<BoxCollider> s_all = new List<BoxCollider>();

		public BoxCollider() { s_all.Add(this); }

		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

		/// <summary>The enabled boxes on active objects (destroyed ones are dropped).</summary>
		internal static IEnumerable<BoxCollider> Active()
		{
			s_all.RemoveAll(b => b.m_destroyed || b.gameObject.m_destroyed);
			foreach (BoxCollider b in s_all.ToArray())
				if (b.enabled && b.gameObject.activeInHierarchy) yield return b;
		}

		/// <summary>From the box's nearest point to p (world), or zero when p is inside.</summary>
		internal Vector3 Away(Vector3 p)
		{
			Transform t = transform;
			Vector3 l = t.InverseTransformPoint(p) - center, h = size * 0.5f;
			Vector3 c = new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z));
			return p - t.TransformPoint(c + center);
		}

		public override bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default(RaycastHit);
			if (!enabled) return false;
			Transform t = transform;
			Vector3 o = t.InverseTransformPoint(ray.origin), p = t.InverseTransformPoint(ray.origin + ray.direction);
			Vector3 d = p - o;
			float[] oo = { o.x - center.x, o.y - center.y, o.z - center.z }, dd = { d.x, d.y, d.z }, hs = { size.x / 2f, size.y / 2f, size.z / 2f };
			float tmin = 0f, tmax = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				if (System.Math.Abs(dd[i]) < 1e-8f) { if (oo[i] < -hs[i] || oo[i] > hs[i]) return false; continue; }
				float t1 = (-hs[i] - oo[i]) / dd[i], t2 = (hs[i] - oo[i]) / dd[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) tmin = t1;
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			Vector3 hit = t.TransformPoint(o + d * tmin);
			float dist = (hit - ray.origin).magnitude;
			if (dist > distance) return false;
			hitInfo = new RaycastHit { point = hit, distance = dist, collider = this };
			return true;
		}
	}

	public class CharacterController : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public float slopeLimit { get; set; } = 45f;
		public float stepOffset { get; set; } = 0.3f;

		/// <summary>Moves the transform by the motion; where that would run into a box it was clear of,
		/// the horizontal motion slides along the box's face, and stops if it still meets one.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 from = transform.position;
			BoxCollider hit = Blocker(from, from + motion);
			if (hit == null)
			{
				transform.position = from + motion;
				return CollisionFlags.None;
			}
			Vector3 n = hit.Away(from + center);
			n.y = 0f;
			if (n.sqrMagnitude > 0f)
			{
				n.Normalize();
				Vector3 slide = motion - n * Vector3.Dot(motion, n);
				if (Blocker(from, from + slide) == null) transform.position = from + slide;
			}
			return CollisionFlags.Sides;
		}

		/// <summary>The first box the capsule overlaps at the end position but not at the start.</summary>
		BoxCollider Blocker(Vector3 from, Vector3 to)
		{
			foreach (BoxCollider b in BoxCollider.Active())
				if (b.gameObject != gameObject && Overlaps(b, to + center) && !Overlaps(b, from + center)) return b;
			return null;
		}

		bool Overlaps(BoxCollider b, Vector3 p)
		{
			Vector3 d = b.Away(p);
			return d.x * d.x + d.z * d.z < radius * radius && System.Math.Abs(d.y) < height * 0.5f;
		}
	}
}
