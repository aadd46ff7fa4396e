// Stand-in for Unity's 2D physics queries (UnityEngine.Physics2D, RaycastHit2D, Collision2D; engine not available here): 2D colliders are world boxes in x and y; rays and points test them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit2D
	{
		internal Collider2D m_Collider;
		internal Vector2 m_Point;
		internal Vector2 m_Normal;
		internal float m_Distance;
		internal float m_Fraction;

		public Collider2D collider { get { return m_Collider; } }
		public Vector2 point { get { return m_Point; } set { m_Point = value; } }
		public Vector2 normal { get { return m_Normal; } set { m_Normal = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }
		public float fraction { get { return m_Fraction; } set { m_Fraction = value; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
		public Rigidbody2D rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }

		public static implicit operator bool(RaycastHit2D hit) { return hit.m_Collider != null; }
	}

	public class Collision2D
	{
		internal Collider2D m_Collider;
		internal Vector2 m_RelativeVelocity;

		public Collider2D collider { get { return m_Collider; } }
		public GameObject gameObject { get { return m_Collider != null ? m_Collider.gameObject : null; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
		public Rigidbody2D rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
		public Vector2 relativeVelocity { get { return m_RelativeVelocity; } }
	}

	public static class Physics2D
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = -1;

		public static Vector2 gravity = new Vector2(0f, -9.81f);

		// A zero direction asks which collider holds the origin; a collider holding the origin is hit at distance 0.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit2D> hits = Cast(origin, direction, distance, layerMask);
			return hits.Count > 0 ? hits[0] : new RaycastHit2D();
		}

		public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit2D> hits = Cast(point, Vector2.zero, 0f, layerMask);
			return hits.Count > 0 ? hits[0].collider : null;
		}

		// Hits nearest first; at the same distance the one nearest the camera (smallest z) first.
		static List<RaycastHit2D> Cast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			Vector2 dir = direction == Vector2.zero ? Vector2.zero : direction.normalized;
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			List<float> depth = new List<float>();
			foreach (Collider2D c in Physics.SceneColliders<Collider2D>()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Bounds b = c.bounds;
				Vector3 o = new Vector3(origin.x, origin.y, 0f);
				Vector3 d = new Vector3(dir.x, dir.y, 0f);
				float enter;
				int axis;
				if (!Physics.Slab(o, d, b.min, b.max, 2, out enter, out axis))
					continue;
				RaycastHit2D hit = new RaycastHit2D();
				hit.m_Collider = c;
				if (enter <= 0f || axis < 0) {
					hit.m_Distance = 0f;
					hit.m_Normal = -dir;
				} else {
					hit.m_Distance = enter;
					float back = -Mathf.Sign(axis == 0 ? dir.x : dir.y);
					hit.m_Normal = axis == 0 ? new Vector2(back, 0f) : new Vector2(0f, back);
				}
				if (hit.m_Distance > distance)
					continue;
				hit.m_Point = origin + dir * hit.m_Distance;
				hit.m_Fraction = float.IsInfinity(distance) || distance == 0f ? 0f : hit.m_Distance / distance;
				hits.Add(hit);
				depth.Add(c.transform.position.z);
			}
			return Enumerable.Range(0, hits.Count)
				.OrderBy(i => hits[i].m_Distance).ThenBy(i => depth[i])
				.Select(i => hits[i]).ToList();
		}
	}
}
