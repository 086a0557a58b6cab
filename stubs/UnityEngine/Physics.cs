// Stand-in for Unity 4's physics (UnityEngine): colliders, rigidbodies, raycasts, the trigger and
// collision messages, and the NavMeshAgent. Plain and deterministic: every collider is an
// axis-aligned box in the world, bodies move by their velocity (resting on static ground, with no
// other contact resolution), agents walk in a straight line to their destination. Objects are
// visited in creation order. Not Unity's code: written from the scripts' use of it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Bounds
	{
		Vector3 _center, _extents;

		public Bounds(Vector3 center, Vector3 size) { _center = center; _extents = size * 0.5f; }

		public Vector3 center { get { return _center; } set { _center = value; } }
		public Vector3 extents { get { return _extents; } set { _extents = value; } }
		public Vector3 size { get { return _extents * 2f; } set { _extents = value * 0.5f; } }
		public Vector3 min { get { return _center - _extents; } }
		public Vector3 max { get { return _center + _extents; } }

		public bool Contains(Vector3 p)
		{
			Vector3 a = min, b = max;
			return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
		}
		public bool Intersects(Bounds o)
		{
			Vector3 a = min, b = max, oa = o.min, ob = o.max;
			return a.x <= ob.x && b.x >= oa.x && a.y <= ob.y && b.y >= oa.y && a.z <= ob.z && b.z >= oa.z;
		}
		public Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 a = min, b = max;
			return new Vector3(Mathf.Clamp(p.x, a.x, b.x), Mathf.Clamp(p.y, a.y, b.y), Mathf.Clamp(p.z, a.z, b.z));
		}
		public void Encapsulate(Bounds o)
		{
			Vector3 a = min, b = max, oa = o.min, ob = o.max;
			a = new Vector3(Mathf.Min(a.x, oa.x), Mathf.Min(a.y, oa.y), Mathf.Min(a.z, oa.z));
			b = new Vector3(Mathf.Max(b.x, ob.x), Mathf.Max(b.y, ob.y), Mathf.Max(b.z, ob.z));
			_center = (a + b) * 0.5f; _extents = (b - a) * 0.5f;
		}

		/// Distance along dir (a unit vector) from origin to where the ray enters the box, and the
		/// normal of the face it enters by. A ray that starts inside the box does not hit it.
		internal bool Cast(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
		{
			distance = 0; normal = Vector3.zero;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				float o = Axis(origin, i), d = Axis(dir, i), lo = Axis(min, i), hi = Axis(max, i);
				if (d == 0) { if (o < lo || o > hi) return false; continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > near) { near = t1; axis = i; }
				if (t2 < far) far = t2;
				if (near > far) return false;
			}
			if (axis < 0 || near < 0) return false;
			distance = near;
			float s = Axis(dir, axis) > 0 ? -1f : 1f;
			normal = axis == 0 ? new Vector3(s, 0, 0) : axis == 1 ? new Vector3(0, s, 0) : new Vector3(0, 0, s);
			return true;
		}
		static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		public override string ToString() { return "Center: " + _center + ", Extents: " + _extents; }
	}

	public class PhysicMaterial : Object
	{
		public PhysicMaterial() { }
		public PhysicMaterial(string name) { this.name = name; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger;
		public PhysicMaterial sharedMaterial;

		/// The Rigidbody on this object or the nearest ancestor that has one.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}

		/// Axis-aligned world box; a plain collider (and a MeshCollider) is a unit box at the transform.
		public Bounds bounds { get { return WorldBounds(); } }
		internal virtual Bounds WorldBounds() { return Box(Vector3.zero, Vector3.one); }

		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }

		/// The world box around a local box: its corners go through the transform (position,
		/// rotation and the scale of the whole parent chain).
		internal Bounds Box(Vector3 center, Vector3 size)
		{
			Transform t = transform;
			Vector3 c = t.TransformPoint(center);
			Vector3 x = t.TransformPoint(center + new Vector3(size.x * 0.5f, 0, 0)) - c;
			Vector3 y = t.TransformPoint(center + new Vector3(0, size.y * 0.5f, 0)) - c;
			Vector3 z = t.TransformPoint(center + new Vector3(0, 0, size.z * 0.5f)) - c;
			Vector3 e = new Vector3(Mathf.Abs(x.x) + Mathf.Abs(y.x) + Mathf.Abs(z.x), Mathf.Abs(x.y) + Mathf.Abs(y.y) + Mathf.Abs(z.y), Mathf.Abs(x.z) + Mathf.Abs(y.z) + Mathf.Abs(z.z));
			return new Bounds(c, e * 2f);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Bounds WorldBounds() { return Box(center, size); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		internal override Bounds WorldBounds()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		/// The axis the capsule runs along: 0 x, 1 y, 2 z.
		public int direction = 1;
		internal override Bounds WorldBounds()
		{
			float d = 2f * radius, h = Mathf.Max(height, d);
			return Box(center, direction == 0 ? new Vector3(h, d, d) : direction == 2 ? new Vector3(d, d, h) : new Vector3(d, h, d));
		}
	}

	public class MeshCollider : Collider
	{
		public bool convex;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f, drag;
		public bool useGravity = true, isKinematic, detectCollisions = true;
		internal Vector3 pending;

		/// Forces act at the next physics step: velocity += force / mass * step.
		public void AddForce(Vector3 force) { pending += force; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		/// No rotation in the stand-in: only the push on the body counts.
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }
		/// Pushes away from the explosion (moved down by upwardsModifier), falling off linearly to
		/// nothing at radius; a radius of 0 gives the full force at any distance.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 d = transform.position - (explosionPosition - new Vector3(0, upwardsModifier, 0));
			float dist = d.magnitude;
			if (explosionRadius > 0 && dist > explosionRadius) return;
			float f = explosionRadius > 0 ? explosionForce * (1f - dist / explosionRadius) : explosionForce;
			AddForce((dist > 0 ? d / dist : Vector3.up) * f);
		}
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force, relativeForce;
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		/// As in Unity: the Transform of the Rigidbody hit, else of the collider.
		public Transform transform
		{
			get
			{
				Rigidbody r = rigidbody;
				return r != null ? r.transform : collider != null ? collider.transform : null;
			}
		}
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	/// What OnCollisionEnter/Stay/Exit receive: the other side of the contact.
	public class Collision
	{
		public Rigidbody rigidbody { get; internal set; }
		public Collider collider { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider != null ? collider.transform : null; } }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider != null ? collider.gameObject : null; } }
	}

	public static class Physics
	{
		const int AllLayers = ~0, DefaultRaycastLayers = ~(1 << 2);   // Unity's default leaves out layer 2, Ignore Raycast
		const float Skin = 0.001f;   // bodies this close count as touching
		static readonly Vector3 defaultGravity = new Vector3(0, -9.81f, 0);
		public static Vector3 gravity = defaultGravity;

		class Pair { internal Collider a, b; internal Rigidbody ra, rb; internal bool trigger; }
		static List<Pair> pairs = new List<Pair>();

		internal static void Reset() { gravity = defaultGravity; pairs = new List<Pair>(); }

		static List<Collider> Colliders() { return Engine.Live<Collider>().Where(c => c.enabled).ToList(); }

		// ---- queries ----
		public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit hit; return Raycast(origin, direction, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { RaycastHit hit; return Raycast(origin, direction, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { RaycastHit hit; return Raycast(origin, direction, out hit, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers); }
		/// The nearest enabled collider (triggers too) the ray enters within distance and the mask.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float length = direction.magnitude;
			if (length == 0) return false;
			Vector3 dir = direction / length;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				float d; Vector3 n;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.bounds.Cast(origin, dir, out d, out n)) continue;
				if (d > distance || (found && d >= hitInfo.distance)) continue;
				hitInfo = new RaycastHit { point = origin + dir * d, normal = n, distance = d, collider = c };
				found = true;
			}
			return found;
		}

		public static bool Linecast(Vector3 start, Vector3 end) { RaycastHit hit; return Linecast(start, end, out hit, DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { RaycastHit hit; return Linecast(start, end, out hit, layerMask); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) { return Linecast(start, end, out hitInfo, DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			Vector3 d = end - start;
			return Raycast(start, d, out hitInfo, d.magnitude, layerMask);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }
		/// Enabled colliders whose bounds meet the sphere (as Unity 4 does, by bounds only).
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0
				&& (c.bounds.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();
		}

		// ---- the step ----
		/// One physics step, once a frame: bodies move, agents walk, contacts send their messages.
		internal static void Simulate(float dt)
		{
			MoveBodies(dt);
			foreach (NavMeshAgent agent in Engine.Live<NavMeshAgent>()) if (agent.enabled) agent.Step(dt);
			Contacts();
		}

		static void MoveBodies(float dt)
		{
			List<KeyValuePair<Rigidbody, Vector3>> moves = new List<KeyValuePair<Rigidbody, Vector3>>();
			foreach (Rigidbody body in Engine.Live<Rigidbody>())
			{
				Vector3 push = body.pending;
				body.pending = Vector3.zero;
				if (body.isKinematic) continue;
				ConstantForce cf = body.GetComponent<ConstantForce>();
				if (cf != null && cf.enabled) push += cf.force + body.transform.TransformDirection(cf.relativeForce);
				body.velocity += push / body.mass * dt;
				if (body.useGravity) body.velocity += gravity * dt;
				body.velocity *= Mathf.Clamp01(1f - body.drag * dt);
				Vector3 step = body.velocity * dt;
				if (body.useGravity && step.y < 0)
				{
					float y = Land(body, step);
					if (y > step.y) { step.y = y; body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z); }
				}
				moves.Add(new KeyValuePair<Rigidbody, Vector3>(body, body.transform.position + step));
			}
			// Parents first, so a body's own world position is what stays.
			foreach (KeyValuePair<Rigidbody, Vector3> m in moves.OrderBy(m => Depth(m.Key.transform))) m.Key.transform.position = m.Value;
		}
		static int Depth(Transform t) { int d = 0; for (; t.parent != null; t = t.parent) d++; return d; }

		/// The y move that keeps a falling body on top of the static, solid colliders under it.
		static float Land(Rigidbody body, Vector3 step)
		{
			if (!body.detectCollisions) return step.y;
			List<Collider> solid = Colliders().Where(c => !c.isTrigger).ToList();
			Bounds? own = null;
			foreach (Collider c in solid)
				if (c.attachedRigidbody == body)
				{
					Bounds b = c.bounds;
					if (own.HasValue) b.Encapsulate(own.Value);
					own = b;
				}
			if (!own.HasValue) return step.y;
			Vector3 lo = own.Value.min + step, hi = own.Value.max + step;
			float y = step.y;
			foreach (Collider c in solid)
			{
				if (c.attachedRigidbody != null) continue;
				Bounds g = c.bounds;
				if (g.max.y > own.Value.min.y + Skin) continue;
				if (hi.x <= g.min.x || lo.x >= g.max.x || hi.z <= g.min.z || lo.z >= g.max.z) continue;
				y = Mathf.Max(y, g.max.y - own.Value.min.y);
			}
			return y;
		}

		/// Pairs of enabled colliders whose bounds meet, one of them on a Rigidbody (a non-kinematic
		/// one for collisions): Enter the first step, Stay while they go on meeting, Exit the step
		/// they part or one of them is disabled or destroyed.
		static void Contacts()
		{
			List<Collider> all = Colliders().Where(c => c.attachedRigidbody == null || c.attachedRigidbody.detectCollisions).ToList();
			List<Rigidbody> bodies = all.Select(c => c.attachedRigidbody).ToList();
			List<Bounds> boxes = all.Select(c => c.bounds).ToList();
			List<Pair> now = new List<Pair>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Rigidbody ri = bodies[i], rj = bodies[j];
					if (ri == rj) continue;
					bool trigger = all[i].isTrigger || all[j].isTrigger;
					if (!trigger && !Moving(ri) && !Moving(rj)) continue;
					Bounds a = boxes[i], b = boxes[j];
					a.extents += Vector3.one * Skin;
					if (!a.Intersects(b)) continue;
					now.Add(new Pair { a = all[i], b = all[j], ra = ri, rb = rj, trigger = trigger });
				}
			List<Pair> before = pairs;
			pairs = now;
			foreach (Pair p in before)
				if (Find(now, p) == null) Send(p, "Exit", false);
			foreach (Pair p in now)
				Send(p, Find(before, p) == null ? "Enter" : "Stay", true);
		}
		static bool Moving(Rigidbody r) { return r != null && !r.isKinematic; }
		static Pair Find(List<Pair> list, Pair p) { return list.FirstOrDefault(q => ReferenceEquals(q.a, p.a) && ReferenceEquals(q.b, p.b)); }

		static void Send(Pair p, string phase, bool touching)
		{
			Send(p.a, p.ra, p.b, p.rb, (p.trigger ? "OnTrigger" : "OnCollision") + phase, p.trigger, touching);
			Send(p.b, p.rb, p.a, p.ra, (p.trigger ? "OnTrigger" : "OnCollision") + phase, p.trigger, touching);
		}
		/// To the collider's object and, when it is a child of its Rigidbody, to the Rigidbody's too.
		static void Send(Collider self, Rigidbody selfBody, Collider other, Rigidbody otherBody, string message, bool trigger, bool touching)
		{
			object arg = other;
			if (!trigger)
			{
				ContactPoint[] contacts = new ContactPoint[0];
				if (touching)
				{
					Vector3 center = self.bounds.center, point = other.ClosestPointOnBounds(center);
					Vector3 normal = (center - point).normalized;
					contacts = new[] { new ContactPoint { point = point, normal = normal == Vector3.zero ? Vector3.up : normal } };
				}
				arg = new Collision { collider = other, rigidbody = otherBody, contacts = contacts };
			}
			Deliver(self.gameObject, message, arg);
			if (selfBody != null && selfBody.gameObject != self.gameObject) Deliver(selfBody.gameObject, message, arg);
		}
		static void Deliver(GameObject go, string message, object arg) { if (go != null && go.activeInHierarchy) Engine.Dispatch(go, message, arg); }
	}

	public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

	/// Walks its transform in a straight line to the destination along the ground: in x and z, its
	/// height kept (no navigation mesh).
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, angularSpeed = 120f, acceleration = 8f, stoppingDistance;
		Vector3 _destination;
		bool hasDestination;
		internal bool stopped;

		public Vector3 velocity { get; set; }
		public Vector3 desiredVelocity { get; private set; }
		/// True from SetDestination until the agent gets within stoppingDistance.
		public bool hasPath { get; private set; }
		public NavMeshPathStatus pathStatus { get; private set; }
		public Vector3 destination { get { return hasDestination ? _destination : transform.position; } set { SetDestination(value); } }
		public Vector3 steeringTarget { get { return destination; } }
		public float remainingDistance { get { return hasDestination ? new Vector3(_destination.x - transform.position.x, 0, _destination.z - transform.position.z).magnitude : 0f; } }

		public bool SetDestination(Vector3 target)
		{
			_destination = target;
			hasDestination = hasPath = true;
			pathStatus = NavMeshPathStatus.PathComplete;
			return true;
		}
		/// Halts the agent on its path; Resume goes on along it.
		public void Stop() { Stop(false); }
		public void Stop(bool stopUpdates) { stopped = true; velocity = desiredVelocity = Vector3.zero; }
		public void Resume() { stopped = false; }

		internal void Step(float dt)
		{
			velocity = desiredVelocity = Vector3.zero;
			if (stopped || !hasPath) return;
			Vector3 to = _destination - transform.position;
			to.y = 0;
			float dist = to.magnitude;
			if (dist <= stoppingDistance) { hasPath = false; return; }
			Vector3 dir = to / dist;
			float move = Mathf.Min(speed * dt, dist);
			transform.position += dir * move;
			transform.rotation = Quaternion.LookRotation(dir);
			velocity = dir * (move / dt);
			desiredVelocity = dir * speed;
			if (dist - move <= stoppingDistance) hasPath = false;
		}
	}
}
