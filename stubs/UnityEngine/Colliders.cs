// Stand-in for Unity's colliders (UnityEngine.Collider, BoxCollider, SphereCollider, CapsuleCollider, MeshCollider, Collider2D, BoxCollider2D, CircleCollider2D, PolygonCollider2D, PhysicMaterial; engine not available here): every collider is an axis-aligned box in the world (rotation ignored).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class PhysicMaterial : Object
	{
		public PhysicMaterial() { name = ""; }
		public PhysicMaterial(string name) { this.name = name; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;

		/// <summary>
		/// The same field as material in this stub, unlike Unity, where reading material gives the
		/// collider its own copy of a shared material.
		/// </summary>
		public PhysicMaterial sharedMaterial { get { return material; } set { material = value; } }

		public Rigidbody attachedRigidbody { get { return Physics.FindInParents<Rigidbody>(transform); } }

		// World box: transform position + center * lossyScale, size * lossyScale (absolute), rotation ignored.
		public Bounds bounds
		{
			get
			{
				Vector3 c, s;
				LocalBox(out c, out s);
				return Physics.WorldBox(transform, c, s);
			}
		}

		internal virtual void LocalBox(out Vector3 center, out Vector3 size)
		{
			center = Vector3.zero;
			size = Vector3.one;
		}

		// What Unity fits a newly added collider to: what the object's renderer shows (mesh, sprite, text), in local space.
		internal static bool ArtBounds(GameObject go, out Bounds art)
		{
			Renderer renderer = go.GetComponent<Renderer>();
			if (renderer != null && renderer.LocalBounds(out art) && art.size != Vector3.zero)
				return true;
			MeshFilter filter = go.GetComponent<MeshFilter>();
			if (filter != null && filter.sharedMesh != null) {
				art = filter.sharedMesh.bounds;
				return art.size != Vector3.zero;
			}
			art = new Bounds(Vector3.zero, Vector3.zero);
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		Vector3 _center;
		Vector3 _size = Vector3.one;
		bool _shaped;

		void Shape()
		{
			if (_shaped)
				return;
			_shaped = true;
			Bounds art;
			if (gameObject != null && ArtBounds(gameObject, out art)) {
				_center = art.center;
				_size = art.size;
			}
		}

		public Vector3 center { get { Shape(); return _center; } set { Shape(); _center = value; } }
		public Vector3 size { get { Shape(); return _size; } set { Shape(); _size = value; } }

		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			s = size;
		}
	}

	public class SphereCollider : Collider
	{
		Vector3 _center;
		float _radius = 0.5f;
		bool _shaped;

		void Shape()
		{
			if (_shaped)
				return;
			_shaped = true;
			Bounds art;
			if (gameObject != null && ArtBounds(gameObject, out art)) {
				_center = art.center;
				Vector3 e = art.extents;
				_radius = Mathf.Max(e.x, Mathf.Max(e.y, e.z));
			}
		}

		public Vector3 center { get { Shape(); return _center; } set { Shape(); _center = value; } }
		public float radius { get { Shape(); return _radius; } set { Shape(); _radius = value; } }

		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			float d = 2f * radius;
			s = new Vector3(d, d, d);
		}
	}

	public class CapsuleCollider : Collider
	{
		Vector3 _center;
		float _radius = 0.5f;
		float _height = 2f;
		bool _shaped;

		void Shape()
		{
			if (_shaped)
				return;
			_shaped = true;
			Bounds art;
			if (gameObject != null && ArtBounds(gameObject, out art)) {
				_center = art.center;
				_height = art.size.y;
				_radius = Mathf.Max(art.extents.x, art.extents.z);
			}
		}

		public Vector3 center { get { Shape(); return _center; } set { Shape(); _center = value; } }
		public float radius { get { Shape(); return _radius; } set { Shape(); _radius = value; } }
		public float height { get { Shape(); return _height; } set { Shape(); _height = value; } }

		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			float d = 2f * radius;
			// The capsule always stands along local y in this stub; Unity's CapsuleCollider also
			// has a direction setting that can lay it along x or z.
			s = new Vector3(d, Mathf.Max(height, d), d);
		}
	}

	public class MeshCollider : Collider
	{
		Mesh _sharedMesh;
		bool _shaped;

		public Mesh sharedMesh
		{
			get
			{
				if (!_shaped) {
					_shaped = true;
					MeshFilter filter = gameObject != null ? gameObject.GetComponent<MeshFilter>() : null;
					if (filter != null)
						_sharedMesh = filter.sharedMesh;
				}
				return _sharedMesh;
			}
			set { _shaped = true; _sharedMesh = value; }
		}

		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			Mesh mesh = sharedMesh;
			if (mesh == null) {
				c = Vector3.zero;
				s = Vector3.zero;
				return;
			}
			Bounds b = mesh.bounds;
			c = b.center;
			s = b.size;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		public Rigidbody2D attachedRigidbody { get { return Physics.FindInParents<Rigidbody2D>(transform); } }

		public Bounds bounds
		{
			get
			{
				Vector2 c, s;
				LocalBox(out c, out s);
				return Physics.WorldBox(transform, new Vector3(c.x, c.y, 0f), new Vector3(s.x, s.y, 0f));
			}
		}

		public bool OverlapPoint(Vector2 point)
		{
			Bounds b = bounds;
			Vector3 min = b.min;
			Vector3 max = b.max;
			// The test is against the axis-aligned bounding box, so a circle or polygon collider
			// reports points in its box corners as inside, unlike Unity, which tests the actual
			// shape.
			return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
		}

		internal virtual void LocalBox(out Vector2 center, out Vector2 size)
		{
			center = Vector2.zero;
			size = Vector2.one;
		}

		internal static bool ArtBounds2D(GameObject go, out Vector2 center, out Vector2 size)
		{
			Bounds art;
			if (go != null && Collider.ArtBounds(go, out art)) {
				center = new Vector2(art.center.x, art.center.y);
				size = new Vector2(art.size.x, art.size.y);
				return true;
			}
			center = Vector2.zero;
			size = Vector2.one;
			return false;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		Vector2 _offset;
		Vector2 _size = Vector2.one;
		bool _shaped;

		void Shape()
		{
			if (_shaped)
				return;
			_shaped = true;
			Vector2 c, s;
			if (ArtBounds2D(gameObject, out c, out s)) {
				_offset = c;
				_size = s;
			}
		}

		public Vector2 size { get { Shape(); return _size; } set { Shape(); _size = value; } }
		public Vector2 offset { get { Shape(); return _offset; } set { Shape(); _offset = value; } }
		public Vector2 center { get { return offset; } set { offset = value; } }

		internal override void LocalBox(out Vector2 c, out Vector2 s)
		{
			c = offset;
			s = size;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		Vector2 _offset;
		float _radius = 0.5f;
		bool _shaped;

		void Shape()
		{
			if (_shaped)
				return;
			_shaped = true;
			Vector2 c, s;
			if (ArtBounds2D(gameObject, out c, out s)) {
				_offset = c;
				_radius = Mathf.Max(s.x, s.y) / 2f;
			}
		}

		public float radius { get { Shape(); return _radius; } set { Shape(); _radius = value; } }
		public Vector2 offset { get { Shape(); return _offset; } set { Shape(); _offset = value; } }
		public Vector2 center { get { return offset; } set { offset = value; } }

		internal override void LocalBox(out Vector2 c, out Vector2 s)
		{
			c = offset;
			float d = 2f * radius;
			s = new Vector2(d, d);
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		Vector2[] _points;

		// Without points of its own the polygon is the outline of the object's sprite (as Unity builds it).
		public Vector2[] points { get { return _points; } set { _points = value; } }

		/// <summary>
		/// When points are unset, the points getter returns null in this stub, unlike Unity, which
		/// returns the outline it generated from the sprite; only the box here falls back to the
		/// art bounds.
		/// </summary>
		internal override void LocalBox(out Vector2 c, out Vector2 s)
		{
			if (_points == null || _points.Length == 0) {
				ArtBounds2D(gameObject, out c, out s);
				return;
			}
			Vector2 min = _points[0];
			Vector2 max = _points[0];
			foreach (Vector2 p in _points) {
				min = Vector2.Min(min, p);
				max = Vector2.Max(max, p);
			}
			c = (min + max) / 2f;
			s = max - min;
		}
	}
}
