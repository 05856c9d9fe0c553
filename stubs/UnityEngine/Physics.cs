// Stand-in for the Unity engine (UnityEngine): colliders, rigid bodies, joints and the physics queries.
// Every enabled collider of an active object is its world box; there is no solver: bodies keep their
// values, MovePosition moves them, forces change their velocity, and velocity moves them each step.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Bounds localBounds
		{
			get
			{
				MeshFilter f = GetComponent<MeshFilter>();
				return f != null && f.sharedMesh != null ? f.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.zero);
			}
		}
		public Bounds bounds { get { return Mesh.toWorld(localBounds, transform); } }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		internal bool live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Bounds localBounds { get { return new Bounds(center, size); } }
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public bool convex;
		internal override Bounds localBounds { get { return sharedMesh != null ? sharedMesh.bounds : base.localBounds; } }
	}

	public struct WheelFrictionCurve
	{
		public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness;
	}

	// Holds its values; the host sets rpm where a test needs the wheel to turn.
	public class WheelCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f, suspensionDistance = 0.3f, mass = 1f;
		public float motorTorque, brakeTorque, steerAngle, rpm;
		public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { stiffness = 1f };
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1f };
		internal override Bounds localBounds { get { return new Bounds(center, new Vector3(0f, 2 * radius, 2 * radius)); } }
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public float mass = 1f, drag, angularDrag = 0.05f;
		public Vector3 velocity = Vector3.zero, angularVelocity = Vector3.zero, centerOfMass = Vector3.zero;
		public bool isKinematic, useGravity = true;

		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion r) { transform.rotation = r; }
		/// <summary>
		/// The velocity changes at the moment of the call. Unity gathers forces and applies them at
		/// the next physics step.
		/// </summary>
		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			velocity += mode == ForceMode.Force ? f * (Time.fixedDeltaTime / mass) : mode == ForceMode.Impulse ? f / mass : mode == ForceMode.Acceleration ? f * Time.fixedDeltaTime : f;
		}
		public void AddRelativeForce(Vector3 f, ForceMode mode = ForceMode.Force) { AddForce(transform.rotation * f, mode); }
		/// <summary>
		/// Torque is divided by mass here, while Unity divides it by the body's inertia tensor.
		/// </summary>
		public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force)
		{
			angularVelocity += mode == ForceMode.Force ? t * (Time.fixedDeltaTime / mass) : mode == ForceMode.Impulse ? t / mass : mode == ForceMode.Acceleration ? t * Time.fixedDeltaTime : t;
		}
		public void AddRelativeTorque(Vector3 t, ForceMode mode = ForceMode.Force) { AddTorque(transform.rotation * t, mode); }

		/// <summary>
		/// No gravity or drag is applied, whatever useGravity and drag hold. Unity applies both to
		/// a non-kinematic body.
		/// </summary>
		internal void step(float dt)
		{
			if (isKinematic) return;
			transform.position += velocity * dt;
			if (angularVelocity.sqrMagnitude > 0f)
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public struct JointSpring
	{
		public float spring, damper, targetPosition;
	}

	public class HingeJoint : Component
	{
		public Vector3 axis = Vector3.right, anchor = Vector3.zero;
		public JointSpring spring;
		public bool useSpring;
		public Rigidbody connectedBody;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public Vector3 relativeVelocity;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point, normal;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public const int AllLayers = ~0;

		internal static IEnumerable<Collider> colliders(int layerMask)
		{
			return Scene.objects.ToList().Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
				.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !(c is WheelCollider));
		}

		// Distance along the ray to where it enters the box; a ray that starts inside the box does not hit it.
		private static bool entra(Bounds b, Vector3 o, Vector3 d, float max, out float t)
		{
			float tmin = 0f, tmax = max;
			t = 0f;
			for (int i = 0; i < 3; i++)
			{
				float oi = o[i], di = d[i], lo = b.min[i], hi = b.max[i];
				if (Mathf.Abs(di) < 1e-8f)
				{
					if (oi < lo || oi > hi) return false;
					continue;
				}
				float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				tmin = Mathf.Max(tmin, t1);
				tmax = Mathf.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			if (b.Contains(o)) return false;
			t = tmin;
			return true;
		}

		private static RaycastHit[] cast(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
		{
			Vector3 d = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in colliders(layerMask))
			{
				Bounds b = c.bounds;
				b.Expand(2f * radius);
				float t;
				// The hit normal is always the reversed ray direction. In Unity it is the normal
				// of the surface that was struck.
				if (entra(b, origin, d, maxDistance, out t))
					hits.Add(new RaycastHit { collider = c, distance = t, point = origin + d * (t + radius), normal = -d });
			}
			return hits.ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] hits = cast(origin, 0f, direction, maxDistance, layerMask).OrderBy(h => h.distance).ToArray();
			hitInfo = hits.FirstOrDefault();
			return hits.Length > 0;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return cast(origin, 0f, direction, maxDistance, layerMask).Length > 0;
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return cast(origin, 0f, direction, maxDistance, layerMask);
		}
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return cast(origin, radius, direction, maxDistance, layerMask);
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			return colliders(layerMask).Where(c =>
			{
				Bounds b = c.bounds;
				Vector3 n = new Vector3(Mathf.Clamp(position.x, b.min.x, b.max.x), Mathf.Clamp(position.y, b.min.y, b.max.y), Mathf.Clamp(position.z, b.min.z, b.max.z));
				return (n - position).sqrMagnitude <= radius * radius;
			}).ToArray();
		}

		// The pairs of colliders that overlapped at the last step, so each step can tell which began or ended.
		private static HashSet<(Collider, Collider)> pares = new HashSet<(Collider, Collider)>();

		internal static void reset() { pares.Clear(); }

		internal static void step(float dt)
		{
			foreach (Rigidbody r in Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>()) r.step(dt);
			List<Collider> all = Scene.objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
			HashSet<(Collider, Collider)> ahora = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || (ra != null && ra == rb)) continue;
					if (a.bounds.Intersects(b.bounds)) ahora.Add((a, b));
				}
			// Only enter and exit messages are sent. Unity also sends OnCollisionStay and
			// OnTriggerStay on each step that a pair keeps touching.
			foreach ((Collider a, Collider b) in ahora.Where(p => !pares.Contains(p)).ToList()) send(a, b, true);
			foreach ((Collider a, Collider b) in pares.Where(p => !ahora.Contains(p)).ToList()) send(a, b, false);
			pares = ahora;
		}

		private static void send(Collider a, Collider b, bool enter)
		{
			if (a.isTrigger || b.isTrigger)
			{
				string m = enter ? "OnTriggerEnter" : "OnTriggerExit";
				sendTo(a, m, b);
				sendTo(b, m, a);
				return;
			}
			string msg = enter ? "OnCollisionEnter" : "OnCollisionExit";
			Vector3 va = a.attachedRigidbody != null ? a.attachedRigidbody.velocity : Vector3.zero;
			Vector3 vb = b.attachedRigidbody != null ? b.attachedRigidbody.velocity : Vector3.zero;
			Bounds ba = a.bounds, bb = b.bounds;
			// The contact point is the middle of the overlap box, and its normal runs between the
			// two box centres. Unity reports the actual contact points and surface normals.
			Vector3 min = Vector3.Max(ba.min, bb.min), max = Vector3.Min(ba.max, bb.max);
			Vector3 p = (min + max) * 0.5f;
			sendTo(a, msg, new Collision { collider = b, relativeVelocity = vb - va, contacts = new[] { new ContactPoint { point = p, normal = (ba.center - bb.center).normalized, thisCollider = a, otherCollider = b } } });
			sendTo(b, msg, new Collision { collider = a, relativeVelocity = va - vb, contacts = new[] { new ContactPoint { point = p, normal = (bb.center - ba.center).normalized, thisCollider = b, otherCollider = a } } });
		}

		// To the collider's object and, when it differs, the object of its body.
		private static void sendTo(Collider c, string message, object arg)
		{
			Engine.send(c.gameObject, message, arg);
			Rigidbody r = c.attachedRigidbody;
			if (r != null && r.gameObject != c.gameObject) Engine.send(r.gameObject, message, arg);
		}
	}
}
