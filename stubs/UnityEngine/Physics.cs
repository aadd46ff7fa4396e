// Stand-in for Unity's 3D physics queries and messages (UnityEngine.Physics, RaycastHit, Collision, LayerMask; engine not available here): colliders are world boxes; rays test them, bodies move once per frame, overlaps raise OnTrigger*/OnCollision* (a collision needs a body that is not kinematic) and the pointer raises OnMouseDown/Drag/Up.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal Vector3 m_Point;
		internal Vector3 m_Normal;
		internal float m_Distance;

		public Collider collider { get { return m_Collider; } }
		public Vector3 point { get { return m_Point; } set { m_Point = value; } }
		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
		public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
	}

	public class Collision
	{
		internal Collider m_Collider;
		internal Vector3 m_RelativeVelocity;

		public Collider collider { get { return m_Collider; } }
		public GameObject gameObject { get { return m_Collider != null ? m_Collider.gameObject : null; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
		public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
		public Vector3 relativeVelocity { get { return m_RelativeVelocity; } }
	}

	public struct LayerMask
	{
		// Unity's built-in layers; a project's own layer names come from its settings, which the host gives with SetLayerName.
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask mask = new LayerMask(); mask.m_Mask = intVal; return mask; }

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
				return -1;
			return Array.IndexOf(names, layerName);
		}

		public static string LayerToName(int layer)
		{
			return layer >= 0 && layer < names.Length ? names[layer] : "";
		}

		// Host-facing (not Unity's): names a user layer (8..31) as the project's Tags and Layers settings would.
		public static void SetLayerName(int layer, string layerName)
		{
			names[layer] = layerName;
		}
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = -1;

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = Cast(ray.origin, ray.direction, distance, layerMask);
			hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}

		/// <summary>
		/// Hits come back sorted nearest first; Unity's RaycastAll gives them in no guaranteed
		/// order.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(ray.origin, ray.direction, distance, layerMask).ToArray();
		}

		// ---- the boxes ----

		internal static T FindInParents<T>(Transform t) where T : Component
		{
			for (; t != null; t = t.parent) {
				T found = t.GetComponent<T>();
				if (found != null)
					return found;
			}
			return null;
		}

		internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 scale = t.lossyScale;
			Vector3 c = t.position + Vector3.Scale(center, scale);
			Vector3 s = Vector3.Scale(size, scale);
			return new Bounds(c, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
		}

		// Enabled colliders of active scene objects, in creation order.
		internal static List<T> SceneColliders<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject go in Host.AllObjects()) {
				if (go == null || !go.activeInHierarchy)
					continue;
				foreach (T c in go.GetComponents<T>()) {
					if (Counts(c))
						list.Add(c);
				}
			}
			return list;
		}

		internal static bool Counts(Component c)
		{
			if (c == null || c.gameObject == null || !c.gameObject.activeInHierarchy)
				return false;
			Collider c3 = c as Collider;
			if (c3 != null)
				return c3.enabled;
			Collider2D c2 = c as Collider2D;
			return c2 != null && c2.enabled;
		}

		static bool InMask(GameObject go, int layerMask)
		{
			return (layerMask & (1 << go.layer)) != 0;
		}

		static float Axis(Vector3 v, int i) { return i == 0 ? v.x : (i == 1 ? v.y : v.z); }

		// Slab test of a ray against a box: where it enters (origin outside the box), along a unit direction.
		internal static bool Slab(Vector3 origin, Vector3 dir, Vector3 min, Vector3 max, int axes, out float enter, out int enterAxis)
		{
			enter = float.NegativeInfinity;
			enterAxis = -1;
			float exit = float.PositiveInfinity;
			for (int i = 0; i < axes; i++) {
				float o = Axis(origin, i), d = Axis(dir, i), lo = Axis(min, i), hi = Axis(max, i);
				if (d == 0f) {
					if (o < lo || o > hi)
						return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2) {
					float t = t1; t1 = t2; t2 = t;
				}
				if (t1 > enter) {
					enter = t1;
					enterAxis = i;
				}
				if (t2 < exit)
					exit = t2;
				if (enter > exit)
					return false;
			}
			return exit >= 0f;
		}

		internal static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			if (direction == Vector3.zero)
				return hits;
			Vector3 dir = direction.normalized;
			foreach (Collider c in SceneColliders<Collider>()) {
				if (!InMask(c.gameObject, layerMask))
					continue;
				// The ray is tested against the collider's axis-aligned bounds, so a sphere or a
				// rotated box is hit on its bounding box, where Unity tests the true shape.
				Bounds b = c.bounds;
				float enter;
				int axis;
				// a ray that starts inside a collider does not hit it
				if (!Slab(origin, dir, b.min, b.max, 3, out enter, out axis) || enter < 0f || enter > distance)
					continue;
				RaycastHit hit = new RaycastHit();
				hit.m_Collider = c;
				hit.m_Distance = enter;
				hit.m_Point = origin + dir * enter;
				// The normal is always one of the six box axes, taken from the face the ray
				// entered; Unity returns the surface normal of the shape that was hit.
				float back = -Mathf.Sign(Axis(dir, axis));
				hit.m_Normal = axis == 0 ? new Vector3(back, 0f, 0f) : (axis == 1 ? new Vector3(0f, back, 0f) : new Vector3(0f, 0f, back));
				hits.Add(hit);
			}
			// stable: equal distances keep creation order
			hits = hits.OrderBy(h => h.m_Distance).ToList();
			return hits;
		}

		// ---- once per frame (Host.Step calls this after LateUpdate) ----

		internal static void FrameStep()
		{
			// Bodies move once by the frame's deltaTime; Unity moves them in fixed steps of
			// Time.fixedDeltaTime, as many per frame as needed.
			float dt = Time.deltaTime;
			List<FixedJoint> joints = new List<FixedJoint>();
			foreach (GameObject go in Host.AllObjects()) {
				if (go == null || !go.activeInHierarchy)
					continue;
				foreach (Rigidbody body in go.GetComponents<Rigidbody>())
					body.Step(dt);
				foreach (Rigidbody2D body in go.GetComponents<Rigidbody2D>())
					body.Step(dt);
				joints.AddRange(go.GetComponents<FixedJoint>());
			}
			foreach (FixedJoint joint in joints) {
				if (joint != null)
					joint.Step();
			}
			Contacts();
			MouseEvents();
		}

		// ---- overlaps: OnTrigger* / OnCollision* ----

		sealed class Pair
		{
			public Component a, b;
			public bool trigger;
		}

		sealed class PairKey : IEqualityComparer<Pair>
		{
			public bool Equals(Pair x, Pair y)
			{
				return (object.ReferenceEquals(x.a, y.a) && object.ReferenceEquals(x.b, y.b))
					|| (object.ReferenceEquals(x.a, y.b) && object.ReferenceEquals(x.b, y.a));
			}

			public int GetHashCode(Pair p)
			{
				return RuntimeHelpers.GetHashCode(p.a) ^ RuntimeHelpers.GetHashCode(p.b);
			}
		}

		static List<Pair> touching = new List<Pair>();

		static void Contacts()
		{
			List<Pair> now = new List<Pair>();
			Overlaps<Collider>(now, 3);
			Overlaps<Collider2D>(now, 2);

			Dictionary<Pair, Pair> before = new Dictionary<Pair, Pair>(new PairKey());
			foreach (Pair p in touching)
				before[p] = p;
			HashSet<Pair> still = new HashSet<Pair>(new PairKey());
			foreach (Pair p in now)
				still.Add(p);

			List<Pair> was = touching;
			touching = now;
			foreach (Pair p in was) {
				Pair q;
				if (!still.TryGetValue(p, out q) || q.trigger != p.trigger)
					Raise(p, "Exit");
			}
			foreach (Pair p in now) {
				Pair q;
				bool stay = before.TryGetValue(p, out q) && q.trigger == p.trigger;
				Raise(p, stay ? "Stay" : "Enter");
			}
		}

		static Component Body(Component c)
		{
			if (c == null || c.gameObject == null)
				return null;
			Collider c3 = c as Collider;
			if (c3 != null)
				return c3.attachedRigidbody;
			return ((Collider2D)c).attachedRigidbody;
		}

		static void Overlaps<T>(List<Pair> now, int axes) where T : Component
		{
			List<T> all = SceneColliders<T>();
			int n = all.Count;
			Bounds[] box = new Bounds[n];
			Component[] body = new Component[n];
			bool[] trigger = new bool[n];
			for (int i = 0; i < n; i++) {
				Collider c3 = all[i] as Collider;
				Collider2D c2 = all[i] as Collider2D;
				box[i] = c3 != null ? c3.bounds : c2.bounds;
				trigger[i] = c3 != null ? c3.isTrigger : c2.isTrigger;
				body[i] = Body(all[i]);
			}
			// Layers are not consulted, so colliders on any two layers can touch, whatever a
			// project's layer collision matrix or Physics.IgnoreLayerCollision would say in Unity.
			for (int i = 0; i < n; i++) {
				for (int j = i + 1; j < n; j++) {
					if (body[i] == null && body[j] == null)
						continue;
					if (body[i] != null && object.ReferenceEquals(body[i], body[j]))
						continue;
					if (object.ReferenceEquals(all[i].gameObject, all[j].gameObject))
						continue;
					Vector3 amin = box[i].min, amax = box[i].max, bmin = box[j].min, bmax = box[j].max;
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y)
						continue;
					if (axes == 3 && (amin.z > bmax.z || bmin.z > amax.z))
						continue;
					Pair p = new Pair();
					p.a = all[i];
					p.b = all[j];
					p.trigger = trigger[i] || trigger[j];
					// as in Unity, a collision (not a trigger) needs a body that is not kinematic
					if (!p.trigger && !Dynamic(body[i]) && !Dynamic(body[j]))
						continue;
					now.Add(p);
				}
			}
		}

		static bool Dynamic(Component body)
		{
			Rigidbody b3 = body as Rigidbody;
			if (b3 != null)
				return !b3.isKinematic;
			Rigidbody2D b2 = body as Rigidbody2D;
			return b2 != null && !b2.isKinematic;
		}

		static Vector3 VelocityOf(Component body)
		{
			Rigidbody b3 = body as Rigidbody;
			if (b3 != null)
				return b3.velocity;
			Rigidbody2D b2 = body as Rigidbody2D;
			if (b2 != null)
				return new Vector3(b2.velocity.x, b2.velocity.y, 0f);
			return Vector3.zero;
		}

		static void Raise(Pair p, string phase)
		{
			// as in Unity 4, a collider destroyed while touching sends no Exit to either side
			if (phase == "Exit" && (p.a == null || p.b == null))
				return;
			bool is2D = p.a is Collider2D;
			string message = (p.trigger ? "OnTrigger" : "OnCollision") + phase + (is2D ? "2D" : "");
			Tell(p.a, p.b, message, p.trigger, is2D);
			Tell(p.b, p.a, message, p.trigger, is2D);
		}

		// Sends the message about `other` to self's object and, if different, to the object of self's rigidbody.
		static void Tell(Component self, Component other, string message, bool trigger, bool is2D)
		{
			if (self == null)
				return;
			GameObject go = self.gameObject;
			Component body = Body(self);
			object arg;
			if (trigger) {
				arg = other;
			} else {
				Vector3 relative = VelocityOf(body) - VelocityOf(other != null ? Body(other) : null);
				if (is2D) {
					Collision2D c = new Collision2D();
					c.m_Collider = (Collider2D)other;
					c.m_RelativeVelocity = new Vector2(relative.x, relative.y);
					arg = c;
				} else {
					Collision c = new Collision();
					c.m_Collider = (Collider)other;
					c.m_RelativeVelocity = relative;
					arg = c;
				}
			}
			Send(go, message, arg);
			if (body != null && !object.ReferenceEquals(body.gameObject, go))
				Send(body.gameObject, message, arg);
		}

		static void Send(GameObject go, string message, object arg)
		{
			if (go == null || !go.activeInHierarchy)
				return;
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		// ---- the pointer: OnMouseDown / OnMouseDrag / OnMouseUp ----

		static Component mouseTarget;

		/// <summary>
		/// Only OnMouseDown, OnMouseDrag and OnMouseUp for button 0 are raised; Unity also sends
		/// OnMouseUpAsButton, OnMouseEnter, OnMouseOver and OnMouseExit.
		/// </summary>
		internal static void MouseEvents()
		{
			if (Input.GetMouseButtonDown(0)) {
				mouseTarget = UnderMouse();
				if (mouseTarget != null)
					Send(mouseTarget.gameObject, "OnMouseDown", null);
			} else if (Input.GetMouseButton(0)) {
				if (mouseTarget != null)
					Send(mouseTarget.gameObject, "OnMouseDrag", null);
			}
			if (Input.GetMouseButtonUp(0)) {
				if (mouseTarget != null)
					Send(mouseTarget.gameObject, "OnMouseUp", null);
				mouseTarget = null;
			}
		}

		// The nearest 3D collider along the camera's ray through the pointer, else a 2D collider under it.
		static Component UnderMouse()
		{
			Camera cam = Camera.main;
			if (cam == null)
				return null;
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			List<RaycastHit> hits = Cast(ray.origin, ray.direction, float.PositiveInfinity, DefaultRaycastLayers);
			if (hits.Count > 0)
				return hits[0].collider;
			return Physics2D.OverlapPoint(new Vector2(ray.origin.x, ray.origin.y));
		}
	}
}
