// Stand-in for Unity's rigidbodies and joints (UnityEngine.Rigidbody, Rigidbody2D, Joint, HingeJoint, FixedJoint, CharacterJoint, ConfigurableJoint, HingeJoint2D and their enums; engine not available here): bodies move by velocity, forces and gravity in Physics.FrameStep; no collision response but one: a falling 2D body comes to rest on the top of a 2D collider below it; joints keep their settings, a FixedJoint carries its connected body along.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum ForceMode2D { Force = 0, Impulse = 1 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezePosition = 14,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }
	public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
		public float drag;
		public RigidbodyConstraints constraints;
		public RigidbodyInterpolation interpolation;
		public CollisionDetectionMode collisionDetectionMode;

		Vector3 _force;

		public bool freezeRotation
		{
			get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
			set {
				if (value)
					constraints |= RigidbodyConstraints.FreezeRotation;
				else
					constraints &= ~RigidbodyConstraints.FreezeRotation;
			}
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode) {
			case ForceMode.Force: _force += force / mass; break;
			case ForceMode.Acceleration: _force += force; break;
			case ForceMode.Impulse: velocity += force / mass; break;
			case ForceMode.VelocityChange: velocity += force; break;
			}
		}

		// One physics step: forces, gravity and drag change the velocity, the velocity moves the body.
		internal void Step(float dt)
		{
			Vector3 accel = _force;
			_force = Vector3.zero;
			if (isKinematic)
				return;
			if (useGravity)
				accel += Physics.gravity;
			velocity += accel * dt;
			velocity *= Mathf.Clamp01(1f - drag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
			transform.position += velocity * dt;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1f;
		public float mass = 1f;

		Vector2 _force;

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (mode == ForceMode2D.Impulse)
				velocity += force / mass;
			else
				_force += force / mass;
		}

		internal void Step(float dt)
		{
			Vector2 accel = _force;
			_force = Vector2.zero;
			if (isKinematic)
				return;
			accel += Physics2D.gravity * gravityScale;
			velocity += accel * dt;
			Vector3 p = transform.position;
			Vector3 moved = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
			if (velocity.y < 0f)
				moved = Land(moved);
			transform.position = moved;
		}

		// The one collision response of the stand-in: a falling body whose (non-trigger) box would sink into the top of a
		// non-trigger 2D collider below it stops on that top, its velocity zeroed.
		Vector3 Land(Vector3 moved)
		{
			Collider2D own = GetComponent<Collider2D>();
			if (own == null || own.isTrigger || !own.enabled)
				return moved;
			Bounds box = own.bounds;
			float drop = transform.position.y - moved.y;
			float shift = moved.x - transform.position.x;
			float bottom = box.min.y;
			float top = float.NegativeInfinity;
			foreach (Collider2D other in Physics.SceneColliders<Collider2D>()) {
				if (other.isTrigger || other.attachedRigidbody == this)
					continue;
				Bounds b = other.bounds;
				if (b.max.x <= box.min.x + shift || b.min.x >= box.max.x + shift)
					continue;
				if (bottom >= b.max.y - 0.001f && bottom - drop < b.max.y && b.max.y > top)
					top = b.max.y;
			}
			if (float.IsNegativeInfinity(top))
				return moved;
			velocity = Vector2.zero;
			return new Vector3(moved.x, moved.y + top - (bottom - drop), moved.z);
		}
	}

	public class Joint : Component
	{
		Rigidbody _connectedBody;

		public Rigidbody connectedBody { get { return _connectedBody; } set { _connectedBody = value; Connected(); } }
		internal virtual void Connected() { }

		public Vector3 anchor;
		public Vector3 connectedAnchor;
	}

	public class HingeJoint : Joint { }

	public class CharacterJoint : Joint { }

	// Keeps the connected body where it was relative to this object when they were joined.
	public class FixedJoint : Joint
	{
		Vector3 _offset;

		internal override void Connected()
		{
			if (connectedBody != null)
				_offset = connectedBody.transform.position - transform.position;
		}

		internal void Step()
		{
			if (connectedBody != null)
				connectedBody.transform.position = transform.position + _offset;
		}
	}

	public enum JointDriveMode { None = 0, Position = 1, Velocity = 2, PositionAndVelocity = 3 }
	public enum RotationDriveMode { XYAndZ = 0, Slerp = 1 }

	public struct JointDrive
	{
		public JointDriveMode mode;
		public float positionSpring;
		public float positionDamper;
		public float maximumForce;
	}

	public class ConfigurableJoint : Joint
	{
		public bool configuredInWorldSpace;
		public JointDrive xDrive;
		public JointDrive yDrive;
		public JointDrive zDrive;
		public JointDrive slerpDrive;
		public RotationDriveMode rotationDriveMode;
	}

	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}

	public class AnchoredJoint2D : Joint2D
	{
		public Vector2 anchor;
		public Vector2 connectedAnchor;
	}

	public class HingeJoint2D : AnchoredJoint2D { }
}
