// Stand-in for the Unity engine's physics, kept plain: bodies move by their velocity (and gravity), forces change
// the velocity, colliders are axis-aligned boxes, and overlapping pairs get the collision and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Each Step first moves every non-kinematic body of the active objects by gravity and its
	/// velocity. It then gathers the enabled colliders as world-space boxes and tests each pair
	/// once. A pair gets Enter on its first overlapping step and Stay afterwards, judged against
	/// the touching set kept from the previous step.
	/// </summary>
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum RigidbodyConstraints { None = 0 }

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public bool useGravity = true, isKinematic;
		public RigidbodyConstraints constraints;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }

		Vector3 Change(Vector3 force, ForceMode mode) {
			switch (mode) {
				case ForceMode.Force: return force * Time.fixedDeltaTime / mass;
				case ForceMode.Acceleration: return force * Time.fixedDeltaTime;
				case ForceMode.Impulse: return force / mass;
				default: return force;
			}
		}
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!isKinematic) velocity += Change(force, mode); }
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(rotation * force, mode); }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!isKinematic) angularVelocity += Change(torque, mode); }
		// The force falls off linearly to the radius; the centre seems upwardsModifier lower, which lifts the body.
		public void AddExplosionForce(float force, Vector3 explosionPosition, float radius, float upwardsModifier, ForceMode mode = ForceMode.Force) {
			float distance = Vector3.Distance(position, explosionPosition);
			if (distance > radius) return;
			Vector3 direction = (position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
			AddForce(direction * force * (1 - distance / radius), mode);
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// The box ignores rotation, so a turned object keeps its unrotated extents, unlike Unity's
		/// BoxCollider, which turns with its transform.
		/// </summary>
		internal override void Bounds(out Vector3 min, out Vector3 max) {
			Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(center, s);
			Vector3 half = Vector3.Scale(size, s) * 0.5f;
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
			min = c - half;
			max = c + half;
		}
	}

	public struct ContactPoint {
		public Vector3 point, normal;
	}

	public class Collision {
		public Collider collider;
		public Rigidbody rigidbody;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public ContactPoint[] contacts;
	}

	static class Physics {
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		class Box { public Collider collider; public Rigidbody body; public Vector3 min, max; }

		internal static void Step(float dt) {
			List<Box> boxes = new List<Box>();
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray()) {
					if (c is Rigidbody b && !b.isKinematic) {
						if (b.useGravity) b.velocity += gravity * dt;
						if (b.velocity != Vector3.zero) b.transform.position += b.velocity * dt;
						if (b.angularVelocity != Vector3.zero)
							b.transform.rotation = Quaternion.AngleAxis(b.angularVelocity.magnitude * dt * Mathf.Rad2Deg, b.angularVelocity) * b.transform.rotation;
					}
				}
			}
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (c is Collider col && col.enabled && !col.destroyed) {
						Box box = new Box { collider = col, body = Body(go.transform) };
						col.Bounds(out box.min, out box.max);
						boxes.Add(box);
					}
			}
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					Box a = boxes[i], b = boxes[j];
					if (a.body == null && b.body == null || a.body == (object)b.body) continue;
					if (a.max.x <= b.min.x || b.max.x <= a.min.x || a.max.y <= b.min.y || b.max.y <= a.min.y || a.max.z <= b.min.z || b.max.z <= a.min.z) continue;
					Tuple<Collider, Collider> pair = Tuple.Create(a.collider, b.collider);
					now.Add(pair);
					bool enter = !touching.Contains(pair);
					Send(a, b, enter);
					Send(b, a, enter);
				}
			// Unlike Unity, overlapping bodies are never pushed apart and no Exit messages are
			// sent: a pair that stops touching simply drops out of the set.
			touching = now;
		}

		static Rigidbody Body(Transform t) {
			for (; t != null; t = t.parent) {
				Rigidbody b = t.gameObject.GetComponent<Rigidbody>();
				if (b != null) return b;
			}
			return null;
		}

		// The contact lies at the overlap's centre; its normal is the axis of least overlap, pointing from the other box
		// towards the receiver.
		static void Send(Box receiver, Box other, bool enter) {
			GameObject go = receiver.collider.gameObject;
			if (!go.activeInHierarchy || !receiver.collider.enabled) return;
			if (receiver.collider.isTrigger || other.collider.isTrigger) {
				go.SendMessage(enter ? "OnTriggerEnter" : "OnTriggerStay", other.collider);
				return;
			}
			Vector3 lo = new Vector3(Math.Max(receiver.min.x, other.min.x), Math.Max(receiver.min.y, other.min.y), Math.Max(receiver.min.z, other.min.z));
			Vector3 hi = new Vector3(Math.Min(receiver.max.x, other.max.x), Math.Min(receiver.max.y, other.max.y), Math.Min(receiver.max.z, other.max.z));
			Vector3 overlap = hi - lo, away = (receiver.min + receiver.max) - (other.min + other.max);
			Vector3 normal;
			if (overlap.x <= overlap.y && overlap.x <= overlap.z) normal = new Vector3(Mathf.Sign(away.x), 0, 0);
			else if (overlap.y <= overlap.z) normal = new Vector3(0, Mathf.Sign(away.y), 0);
			else normal = new Vector3(0, 0, Mathf.Sign(away.z));
			Collision collision = new Collision {
				collider = other.collider, rigidbody = other.body,
				contacts = new[] { new ContactPoint { point = (lo + hi) * 0.5f, normal = normal } }
			};
			go.SendMessage(enter ? "OnCollisionEnter" : "OnCollisionStay", collision);
		}
	}
}
