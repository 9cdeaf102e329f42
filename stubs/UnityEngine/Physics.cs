// Stand-in for the game engine's physics (UnityEngine), plain: forces and torque change velocity
// (mass 1, no gravity, no collision response), the fixed step moves the bodies, colliders are boxes and
// circles at their transforms (axis-aligned), raycasts return the nearest collider met, and overlaps that
// start or stop in a fixed step send the engine's enter/exit messages. Not a physics engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity, centerOfMass;
		public float angularVelocity, mass = 1f, angularDrag = 0.05f;
		public bool isKinematic, freezeRotation;
		public RigidbodyConstraints2D constraints;
		public Vector2 position => transform.position;
		public void AddForce(Vector2 force) { if (!isKinematic) velocity += force * Time.fixedDeltaTime / mass; }
		public void AddTorque(float torque) { if (!isKinematic) angularVelocity += torque * Time.fixedDeltaTime / mass; }

		internal void Step(float dt)
		{
			// A kinematic body is never moved here, even with a velocity set; Unity moves a
			// kinematic Rigidbody2D by its velocity each step.
			if (isKinematic) return;
			if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) velocity.y = 0;
			if (freezeRotation || (constraints & RigidbodyConstraints2D.FreezeRotation) != 0) angularVelocity = 0;
			angularVelocity *= 1f - angularDrag * dt;
			// No gravity is added before the move, while Unity adds gravity scaled by the body's
			// gravity scale.
			transform.position += (Vector3)(velocity * dt);
			if (angularVelocity != 0) transform.rotation = Quaternion.AngleAxis(angularVelocity * dt, Vector3.forward) * transform.rotation;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, angularDrag = 0.05f;
		/// <summary>
		/// useGravity is kept but never read: Step adds no gravity, whereas Unity applies
		/// Physics.gravity to a body with useGravity set.
		/// </summary>
		public bool isKinematic, useGravity = true, freezeRotation;
		public void AddForce(Vector3 force) { if (!isKinematic) velocity += force * Time.fixedDeltaTime / mass; }
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
		/// <summary>
		/// Torque is divided by mass, whereas Unity divides by the body's inertia tensor.
		/// </summary>
		public void AddRelativeTorque(float x, float y, float z) { if (!isKinematic) angularVelocity += transform.TransformDirection(new Vector3(x, y, z)) * Time.fixedDeltaTime / mass; }

		internal void Step(float dt)
		{
			if (isKinematic) return;
			if (freezeRotation) angularVelocity = Vector3.zero;
			angularVelocity *= 1f - angularDrag * dt;
			transform.position += velocity * dt;
			// angularVelocity is turned through as degrees per second here, while Unity takes a 3D
			// body's angular velocity in radians per second.
			if (angularVelocity.magnitude > 0) transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt, angularVelocity) * transform.rotation;
		}
	}

	public class WheelJoint2D : Behaviour { public Rigidbody2D connectedBody; }
	public class HingeJoint : Component { public Rigidbody connectedBody; }

	/// <summary>An axis-aligned box (or a circle when radius is set) in world space.</summary>
	internal struct Shape
	{
		public Vector3 center, half;
		public float radius;

		public bool Overlaps(Shape o, bool flat)
		{
			if (radius > 0 && o.radius > 0) return (Flat(center - o.center, flat)).magnitude < radius + o.radius;
			if (radius > 0 || o.radius > 0)
			{
				Shape c = radius > 0 ? this : o, b = radius > 0 ? o : this;
				Vector3 d = c.center - b.center;
				Vector3 nearest = new Vector3(Mathf.Clamp(d.x, -b.half.x, b.half.x), Mathf.Clamp(d.y, -b.half.y, b.half.y), 0);
				return (Flat(d, true) - nearest).magnitude < c.radius;
			}
			return Math.Abs(center.x - o.center.x) < half.x + o.half.x && Math.Abs(center.y - o.center.y) < half.y + o.half.y
				&& (flat || Math.Abs(center.z - o.center.z) < half.z + o.half.z);
		}

		static Vector3 Flat(Vector3 v, bool flat) => flat ? new Vector3(v.x, v.y, 0) : v;

		/// <summary>Distance along a normalized ray to the shape, 0 from inside, -1 when missed.</summary>
		public float Ray(Vector3 origin, Vector3 dir, bool flat)
		{
			if (flat) { origin.z = center.z; dir.z = 0; }
			if (radius > 0)
			{
				Vector3 m = origin - center;
				float b = Vector3.Dot(m, dir), c = Vector3.Dot(m, m) - radius * radius;
				if (c <= 0) return 0;
				float disc = b * b - c;
				return b > 0 || disc < 0 ? -1 : -b - (float)Math.Sqrt(disc);
			}
			float tmin = 0, tmax = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z, d = i == 0 ? dir.x : i == 1 ? dir.y : dir.z;
				float lo = (i == 0 ? center.x : i == 1 ? center.y : center.z) - (i == 0 ? half.x : i == 1 ? half.y : half.z);
				float hi = lo + 2 * (i == 0 ? half.x : i == 1 ? half.y : half.z);
				if (Math.Abs(d) < 1e-6f) { if (o < lo || o > hi) return -1; continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
				if (tmin > tmax) return -1;
			}
			return tmin;
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
		internal abstract Shape shape { get; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Shape shape => new Shape { center = transform.TransformPoint(offset), half = Abs(Vector3.Scale(size, transform.lossyScale)) / 2 };
		internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override Shape shape => new Shape { center = transform.TransformPoint(offset), radius = radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y)) };
	}

	public abstract class Collider : Behaviour
	{
		public bool isTrigger;
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
		internal abstract Shape shape { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Shape shape => new Shape { center = transform.TransformPoint(center), half = BoxCollider2D.Abs(Vector3.Scale(size, transform.lossyScale)) / 2 };
	}

	public class Collision2D { public Collider2D collider; public GameObject gameObject; public Transform transform; public Rigidbody2D rigidbody; }
	public class Collision { public Collider collider; public GameObject gameObject; public Transform transform; public Rigidbody rigidbody; }

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;
		public Transform transform => collider?.transform;
		public Rigidbody2D rigidbody => collider?.attachedRigidbody;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform => collider?.transform;
		public Rigidbody rigidbody => collider?.attachedRigidbody;
	}

	public static class Physics2D
	{
		static HashSet<(Behaviour, Behaviour)> contacts = new HashSet<(Behaviour, Behaviour)>();

		internal static List<T> Active<T>(IEnumerable<GameObject> objects) where T : Behaviour =>
			objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed && c.enabled).ToList();

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
		{
			Vector3 dir = ((Vector3)direction).normalized;
			var (c, d) = Nearest<Collider2D>(c => c.shape, origin, dir, true, distance);
			return new RaycastHit2D { collider = c, distance = d, point = origin + (Vector2)(dir * d) };
		}

		/// <summary>The nearest active collider that a normalized ray meets within max, and its distance (0 when none).</summary>
		internal static (T, float) Nearest<T>(Func<T, Shape> shape, Vector3 origin, Vector3 dir, bool flat, float max) where T : Behaviour
		{
			T best = null;
			float bestDistance = 0;
			foreach (T c in Active<T>(EngineHost.SceneObjects()))
			{
				float d = shape(c).Ray(origin, dir, flat);
				if (d >= 0 && d <= max && (best == null || d < bestDistance)) (best, bestDistance) = (c, d);
			}
			return (best, bestDistance);
		}

		/// <summary>The fixed step: moves the bodies, then sends enter/exit messages for overlaps that changed.</summary>
		internal static void Step(List<GameObject> objects)
		{
			float dt = Time.fixedDeltaTime;
			foreach (Rigidbody2D rb in objects.SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList()) rb.Step(dt);
			foreach (Rigidbody rb in objects.SelectMany(g => g.components.OfType<Rigidbody>()).ToList()) rb.Step(dt);
			var now = new HashSet<(Behaviour, Behaviour)>();
			var c2 = Active<Collider2D>(objects);
			var c3 = Active<Collider>(objects);
			Overlapping(c2, c => c.attachedRigidbody, c => c.shape, true, now);
			Overlapping(c3, c => c.attachedRigidbody, c => c.shape, false, now);
			var alive = new HashSet<Behaviour>(c2.Concat<Behaviour>(c3));
			foreach (var pair in now.Where(p => !contacts.Contains(p)).ToList()) Send(pair, "Enter");
			foreach (var pair in contacts.Where(p => !now.Contains(p) && alive.Contains(p.Item1) && alive.Contains(p.Item2)).ToList()) Send(pair, "Exit");
			contacts = now;
		}

		static void Send((Behaviour, Behaviour) pair, string phase)
		{
			Notify(pair.Item1, pair.Item2, phase);
			Notify(pair.Item2, pair.Item1, phase);
		}

		/// <summary>Adds the pairs that overlap, where at least one side has a body and the two bodies differ.</summary>
		static void Overlapping<T>(List<T> colliders, Func<T, Component> body, Func<T, Shape> shape, bool flat, HashSet<(Behaviour, Behaviour)> now) where T : Behaviour
		{
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Component ra = body(colliders[i]), rb = body(colliders[j]);
					if ((ra || rb) && ra != rb && shape(colliders[i]).Overlaps(shape(colliders[j]), flat)) now.Add((colliders[i], colliders[j]));
				}
		}

		static void Notify(Behaviour self, Behaviour other, string phase)
		{
			if (self.destroyed || other.destroyed) return;
			bool flat = other is Collider2D;
			bool trigger = flat ? ((Collider2D)other).isTrigger || ((Collider2D)self).isTrigger : ((Collider)other).isTrigger || ((Collider)self).isTrigger;
			object info = trigger ? other : flat
				? new Collision2D { collider = (Collider2D)other, gameObject = other.gameObject, transform = other.transform, rigidbody = ((Collider2D)other).attachedRigidbody }
				: new Collision { collider = (Collider)other, gameObject = other.gameObject, transform = other.transform, rigidbody = ((Collider)other).attachedRigidbody };
			self.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase + (flat ? "2D" : ""), info);
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
		{
			var (c, d) = Physics2D.Nearest<Collider>(c => c.shape, ray.origin, ray.direction, false, maxDistance);
			hit = c == null ? default : new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
			return c != null;
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// orthographic is never read: ScreenPointToRay always builds an orthographic ray, whereas
		/// Unity casts from the camera position through the pixel for a perspective camera.
		/// </summary>
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public static Camera main => Physics2D.Active<Camera>(EngineHost.SceneObjects()).FirstOrDefault(c => c.CompareTag("MainCamera"));

		/// <summary>The ray from a screen pixel through this orthographic camera, along its forward axis.</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			float aspect = Screen.width / (float)Screen.height;
			var local = new Vector3((p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, (p.y / Screen.height - 0.5f) * 2 * orthographicSize, 0);
			return new Ray(transform.position + transform.rotation * local, transform.forward);
		}
	}
}
