// Stands in for part of the Unity engine: plain physics (rigidbody integration, axis-aligned collider bounds,
// raycasts against them, trigger and collision messages from bounds overlap, dynamic bodies kept out of static solids).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public class PhysicMaterial : Object { }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public float mass { get; set; } = 1;
		public float sleepVelocity { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		[NonSerialized] Vector3 accel;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z), ForceMode.Force);
		public void AddForce(float x, float y, float z, ForceMode mode) => AddForce(new Vector3(x, y, z), mode);
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.Force) accel += force / mass;
			else if (mode == ForceMode.Acceleration) accel += force;
			else if (mode == ForceMode.Impulse) velocity += force / mass;
			else velocity += force;
		}
		/// <summary>
		/// The position is ignored, so the force never produces torque, while Unity turns an
		/// off-centre force into torque as well.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) => AddForce(force, mode);
		/// <summary>
		/// Moves the transform at once, unlike Unity, where the body reaches the new position
		/// during the next physics step.
		/// </summary>
		public void MovePosition(Vector3 p) => transform.position = p;
		public void MoveRotation(Quaternion r) => transform.rotation = r;
		public void Sleep() => velocity = Vector3.zero;
		internal void Integrate(float dt)
		{
			Vector3 v = velocity + accel * dt;
			accel = Vector3.zero;
			if (isKinematic) return;
			if (useGravity) v += Physics.gravity * dt;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			velocity = v;
			transform.position += v * dt;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		/// <summary>
		/// Only stored; nothing here reads it to give friction or bounce, unlike Unity.
		/// </summary>
		public PhysicMaterial sharedMaterial { get; set; }
		internal virtual Vector3 Center => Vector3.zero;
		internal virtual Vector3 Size => Vector3.one;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody>(); if (r != null) return r; }
				return null;
			}
		}
		public Bounds bounds => GeometryUtility.Box(transform, Center, Size);
		public Vector3 ClosestPointOnBounds(Vector3 p)
		{
			Bounds b = bounds;
			Vector3 mn = b.min, mx = b.max;
			return new Vector3(Mathf.Clamp(p.x, mn.x, mx.x), Mathf.Clamp(p.y, mn.y, mx.y), Mathf.Clamp(p.z, mn.z, mx.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Vector3 Center => center;
		internal override Vector3 Size => size;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2;
		public int direction { get; set; } = 1;
		internal override Vector3 Center => center;
		/// <summary>
		/// The capsule is sized as a box: radius 0.5, height 2 and direction 1 give 1 by 2 by 1, so
		/// its corners count as solid, unlike Unity's rounded capsule.
		/// </summary>
		internal override Vector3 Size
		{
			get
			{
				float d = radius * 2, h = Math.Max(height, d);
				return new Vector3(direction == 0 ? h : d, direction == 1 ? h : d, direction == 2 ? h : d);
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	public class Collision
	{
		public GameObject gameObject => collider.gameObject;
		public Collider collider { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "", "Exit", "Hazzard", "Projectile", "Stunt", "Feet", "Offblast", "Level" };
		public static int NameToLayer(string n) => Array.IndexOf(names, n);
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Clear() { touching.Clear(); gravity = new Vector3(0, -9.81f, 0); }

		static List<Collider> Colliders()
		{
			var list = new List<Collider>();
			foreach (var g in Engine.objects)
				if (g.running) foreach (var c in g.comps) if (c is Collider col && col.enabled) list.Add(col);
			return list;
		}

		static float Ax(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
		static Vector3 Unit(int i, float s) => new Vector3(i == 0 ? s : 0, i == 1 ? s : 0, i == 2 ? s : 0);

		// ray against a box: entry distance and face normal; false when missed or starting inside
		static bool RayBox(Vector3 o, Vector3 d, Bounds b, out float dist, out Vector3 normal)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			dist = 0; normal = Vector3.zero;
			Vector3 mn = b.min, mx = b.max;
			for (int i = 0; i < 3; i++)
			{
				float oi = Ax(o, i), di = Ax(d, i);
				if (Math.Abs(di) < 1e-8f) { if (oi < Ax(mn, i) || oi > Ax(mx, i)) return false; continue; }
				float t1 = (Ax(mn, i) - oi) / di, t2 = (Ax(mx, i) - oi) / di;
				if (t1 > t2) (t1, t2) = (t2, t1);
				if (t1 > tmin) { tmin = t1; normal = Unit(i, di > 0 ? -1 : 1); }
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			if (tmin < 0) return false;
			dist = tmin;
			return true;
		}

		static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float radius, float distance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			Vector3 d = direction.normalized;
			foreach (var c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				b.extents += Vector3.one * radius;
				if (RayBox(origin, d, b, out float t, out Vector3 n) && t <= distance)
					hits.Add(new RaycastHit { point = origin + d * t - n * radius, normal = n, distance = t, collider = c });
			}
			return hits;
		}

		static bool First(List<RaycastHit> hits, out RaycastHit hitInfo)
		{
			hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
			return hits.Count > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) => First(Cast(origin, direction, 0, distance, layerMask), out hitInfo);
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask) => Cast(origin, direction, 0, distance, layerMask).ToArray();
		/// <summary>
		/// The sphere is swept as the ray against each box grown by radius on every side, so hits
		/// near a box's edges and corners come sooner than with Unity's true sphere.
		/// </summary>
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) => First(Cast(origin, direction, radius, distance, layerMask), out hitInfo);
		public static Collider[] OverlapSphere(Vector3 p, float r) => Colliders().Where(c => Vector3.Distance(c.ClosestPointOnBounds(p), p) <= r).ToArray();

		static bool Overlap(Bounds a, Bounds b)
		{
			for (int i = 0; i < 3; i++) if (Ax(a.min, i) > Ax(b.max, i) || Ax(b.min, i) > Ax(a.max, i)) return false;
			return true;
		}

		internal static void Simulate(float dt)
		{
			foreach (var g in Engine.objects.ToArray())
				if (g.running) foreach (var r in g.comps.OfType<Rigidbody>()) r.Integrate(dt);
			var cols = Colliders();
			var rbs = cols.Select(c => c.attachedRigidbody).ToArray();
			var bs = cols.Select(c => c.bounds).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					if (rbs[i] == null && rbs[j] == null || rbs[i] == rbs[j] || !Overlap(bs[i], bs[j])) continue;
					bool trig = cols[i].isTrigger || cols[j].isTrigger;
					if (!trig && (rbs[i] == null || rbs[i].isKinematic) && (rbs[j] == null || rbs[j].isKinematic)) continue;
					now.Add((cols[i], cols[j]));
				}
			foreach (var p in now)
			{
				string stage = touching.Contains(p) ? "Stay" : "Enter";
				Notify(p.Item1, p.Item2, stage);
				Notify(p.Item2, p.Item1, stage);
			}
			foreach (var p in touching)
				if (!now.Contains(p) && cols.Contains(p.Item1) && cols.Contains(p.Item2)) { Notify(p.Item1, p.Item2, "Exit"); Notify(p.Item2, p.Item1, "Exit"); }
			touching = now;
			Solve();
		}

		// a dynamic body's solid collider is moved out of each static or kinematic solid collider along the axis of
		// least overlap, and loses its velocity into that surface (after the messages, which keep the overlap's normal)
		static void Solve()
		{
			var cols = Colliders().Where(c => !c.isTrigger).ToList();
			foreach (var c in cols)
			{
				var rb = c.attachedRigidbody;
				if (rb == null || rb.isKinematic || rb.destroyed) continue;
				// Two dynamic bodies are never pushed apart here and only exchange messages,
				// unlike Unity, which resolves their contact too.
				foreach (var o in cols)
				{
					var orb = o.attachedRigidbody;
					if (orb != null && !orb.isKinematic || o.destroyed) continue;
					Bounds a = c.bounds, b = o.bounds;
					if (!Overlap(a, b)) continue;
					int axis = Separation(a, b, out float depth, out float side);
					rb.transform.position += Unit(axis, side * depth);
					if (Ax(rb.velocity, axis) * side < 0) rb.velocity -= Unit(axis, Ax(rb.velocity, axis));
				}
			}
		}

		// the axis of least overlap of two boxes, its depth, and the side of b that a lies on (1 or -1)
		static int Separation(Bounds a, Bounds b, out float depth, out float side)
		{
			int axis = 0; depth = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float o = Math.Min(Ax(a.max, i), Ax(b.max, i)) - Math.Max(Ax(a.min, i), Ax(b.min, i));
				if (o < depth) { depth = o; axis = i; }
			}
			side = Ax(a.center, axis) >= Ax(b.center, axis) ? 1 : -1;
			return axis;
		}

		static void Notify(Collider self, Collider other, string stage)
		{
			if (self.destroyed || other.destroyed) return;
			bool trig = self.isTrigger || other.isTrigger;
			object arg = other;
			if (!trig)
			{
				Bounds a = self.bounds, b = other.bounds;
				int axis = Separation(a, b, out _, out float side);
				Vector3 n = Unit(axis, side);
				Vector3 mn = new Vector3(Math.Max(a.min.x, b.min.x), Math.Max(a.min.y, b.min.y), Math.Max(a.min.z, b.min.z));
				Vector3 mx = new Vector3(Math.Min(a.max.x, b.max.x), Math.Min(a.max.y, b.max.y), Math.Min(a.max.z, b.max.z));
				// There is one contact, at the centre of the overlap box, with a face normal along
				// a single axis, where Unity reports the actual contact points.
				arg = new Collision { collider = other, contacts = new[] { new ContactPoint { point = (mn + mx) * 0.5f, normal = n } } };
			}
			string msg = (trig ? "OnTrigger" : "OnCollision") + stage;
			var targets = self.gameObject.comps.OfType<MonoBehaviour>().ToList();
			var rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject) targets.AddRange(rb.gameObject.comps.OfType<MonoBehaviour>());
			foreach (var mb in targets) if (Engine.Runs(mb) && Engine.Has(mb, msg)) Engine.Send(mb, msg, arg);
		}
	}
}
