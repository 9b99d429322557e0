// Stand-in for the Unity engine (UnityEngine.dll): plain physics. Bodies move by their velocity
// each fixed step, colliders are axis-aligned world boxes whose overlaps send the trigger and
// collision messages, rays hit those boxes, and a hinge turns at its motor's speed. No real
// physics simulation. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int mask) => new LayerMask { value = mask };
		public static int NameToLayer(string layerName) => Array.IndexOf(Engine.Layers, layerName);
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1f;
		public bool isKinematic, freezeRotation;
		public RigidbodyConstraints constraints;
		internal Vector3 previous;

		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += Change(transform.rotation * force, mode);
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => angularVelocity += Change(transform.rotation * torque, mode);

		Vector3 Change(Vector3 v, ForceMode mode) =>
			mode == ForceMode.Force ? v * Time.fixedDeltaTime / mass : mode == ForceMode.Acceleration ? v * Time.fixedDeltaTime : mode == ForceMode.Impulse ? v / mass : v;

		internal void Move(float dt)
		{
			previous = transform.position;
			if (isKinematic) return;
			// In this stub a body moves only by its velocity, with no gravity, drag or turning by
			// angularVelocity; a Unity Rigidbody falls under gravity by default.
			Vector3 d = velocity * dt;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) d.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) d.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) d.z = 0;
			transform.position += d;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>The collider's size in its object's space (a BoxCollider's size; other colliders' shape).</summary>
		public Vector3 size = Vector3.one;
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

		/// <summary>The world axis-aligned box around the rotated, scaled shape.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 e = Vector3.Scale(size, transform.lossyScale) * 0.5f;
				Quaternion r = transform.rotation;
				Vector3 a = r * new Vector3(e.x, 0, 0), b = r * new Vector3(0, e.y, 0), c = r * new Vector3(0, 0, e.z);
				Vector3 ext = new Vector3(Math.Abs(a.x) + Math.Abs(b.x) + Math.Abs(c.x), Math.Abs(a.y) + Math.Abs(b.y) + Math.Abs(c.y), Math.Abs(a.z) + Math.Abs(b.z) + Math.Abs(c.z));
				return new Bounds(transform.TransformPoint(this is BoxCollider box ? box.center : Vector3.zero), ext * 2f);
			}
		}
	}

	public class BoxCollider : Collider { public Vector3 center; }
	public class MeshCollider : Collider { }

	public struct WheelFrictionCurve { public float stiffness; }

	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque;
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1f };
	}

	public struct JointMotor { public float targetVelocity, force; }
	public struct JointLimits { public float min, max; }

	public class HingeJoint : Component
	{
		public JointMotor motor;
		public JointLimits limits;
		public bool useLimits;
		public float angle { get; internal set; }
	}

	public class Collision
	{
		public Vector3 relativeVelocity { get; internal set; }
		public Collider collider { get; internal set; }
		public GameObject gameObject => collider.attachedRigidbody ? collider.attachedRigidbody.gameObject : collider.gameObject;
		public Transform transform => gameObject.transform;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
		public Vector3 point { get; internal set; }
		public Transform transform => collider.attachedRigidbody ? collider.attachedRigidbody.transform : collider.transform;
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static Collider[] Colliders(IEnumerable<GameObject> active) => active.SelectMany(g => g.components.OfType<Collider>())
			.Where(c => c.enabled && !(c is WheelCollider)).ToArray();

		/// <summary>One fixed step: hinges turn, bodies move, overlaps send their messages, and a
		/// body that runs into a solid collider stops where it was.</summary>
		internal static void Step(float dt)
		{
			IEnumerable<GameObject> active = Engine.Active();
			foreach (HingeJoint h in active.SelectMany(g => g.components.OfType<HingeJoint>()))
			{
				// In this stub every hinge's angle moves at targetVelocity degrees per second and
				// the motor force is ignored; Unity has no useMotor switch missing like this and
				// drives a hinge only when useMotor is set.
				float a = h.angle + h.motor.targetVelocity * dt;
				h.angle = h.useLimits ? Mathf.Clamp(a, h.limits.min, h.limits.max) : a;
			}
			foreach (Rigidbody rb in active.SelectMany(g => g.components.OfType<Rigidbody>())) rb.Move(dt);

			Collider[] all = Colliders(active);
			Rigidbody[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
			Bounds[] boxes = all.Select(c => c.bounds).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
					if ((bodies[i] || bodies[j]) && !ReferenceEquals(bodies[i], bodies[j]) && boxes[i].Intersects(boxes[j])) now.Add((all[i], all[j]));

			var stopped = new HashSet<Rigidbody>();
			foreach (var (a, b) in now.ToArray())
			{
				bool trigger = a.isTrigger || b.isTrigger;
				if (trigger) Both(a, b, contacts.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
				else
				{
					Vector3 va = a.attachedRigidbody ? a.attachedRigidbody.velocity : Vector3.zero;
					Vector3 vb = b.attachedRigidbody ? b.attachedRigidbody.velocity : Vector3.zero;
					// Solid contacts send only OnCollisionEnter, and they are dropped from the
					// pairs kept for the next step, so this stub never sends OnCollisionStay or
					// OnCollisionExit; Unity sends both.
					Send(a, new Collision { collider = b, relativeVelocity = va - vb }, "OnCollisionEnter");
					Send(b, new Collision { collider = a, relativeVelocity = vb - va }, "OnCollisionEnter");
					foreach (Rigidbody body in new[] { a.attachedRigidbody, b.attachedRigidbody }) if (body) stopped.Add(body);
					now.Remove((a, b));
				}
			}
			foreach (var (a, b) in contacts.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)).ToArray())
				if (a && b) Both(a, b, "OnTriggerExit");
			foreach (Rigidbody body in stopped.Where(s => s && !s.isKinematic))
			{
				body.transform.position = body.previous;
				body.velocity = Vector3.zero;
			}
			contacts.Clear();
			contacts.UnionWith(now);
		}

		static void Both(Collider a, Collider b, string message)
		{
			Send(a, b, message);
			Send(b, a, message);
		}

		/// <summary>To the collider's object and to its Rigidbody's object.</summary>
		static void Send(Collider to, object argument, string message)
		{
			GameObject own = to.gameObject, body = to.attachedRigidbody ? to.attachedRigidbody.gameObject : own;
			foreach (GameObject g in own == body ? new[] { own } : new[] { own, body })
				if (g && g.activeInHierarchy) g.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>The nearest collider box on the mask's layers that the ray enters within maxDistance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Colliders(Engine.Active()).Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				float near = 0f, far = float.MaxValue;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z, v = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
					float lo = axis == 0 ? b.min.x : axis == 1 ? b.min.y : b.min.z, hi = axis == 0 ? b.max.x : axis == 1 ? b.max.y : b.max.z;
					if (Math.Abs(v) < 1e-7f) { miss = o < lo || o > hi; continue; }
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					miss = near > far;
				}
				if (!miss && near <= best) { best = near; hitInfo = new RaycastHit { collider = c, distance = near, point = origin + d * near }; }
			}
			return hitInfo.collider != null;
		}
	}
}
