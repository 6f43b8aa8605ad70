// Stand-in for Unity's colliders: no physics runs. CharacterController.Move moves the transform;
// BoxCollider.Raycast tests a ray against the box (in its object's space).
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
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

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

		/// <summary>No colliders to meet: the transform moves by the whole motion.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
			return CollisionFlags.None;
		}
	}
}
