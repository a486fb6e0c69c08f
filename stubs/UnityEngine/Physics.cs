// Stand-in of the Unity engine, not Unity itself: box colliders, rigid bodies without gravity or
// collision response, raycasts, overlap messages, and the camera's projection.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public bool isTrigger;
		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
				}
				return null;
			}
		}
	}

	// An axis-aligned box round the object's position; its size scales with the object.
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal (Vector3 min, Vector3 max) Box()
		{
			// The box ignores the object's rotation and has no center offset. Unity's BoxCollider
			// turns with its transform and is shifted by its center property.
			Vector3 c = transform.position, s = Vector3.Scale(size, transform.lossyScale) / 2;
			s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			return (c - s, c + s);
		}
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal bool Contains(Vector2 p)
		{
			Vector3 scale = transform.lossyScale, c = transform.position;
			return Math.Abs(p.x - c.x) <= Math.Abs(size.x * scale.x) / 2 && Math.Abs(p.y - c.y) <= Math.Abs(size.y * scale.y) / 2;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, freezeRotation;
		public Vector3 position { get => transform.position; set => transform.position = value; }

		// A body of unit mass: a force acts for one physics step, an impulse at once.
		Vector3 Change(Vector3 f, ForceMode mode) => mode == ForceMode.Force ? f * Time.fixedDeltaTime : f;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (!isKinematic) velocity += Change(force, mode);
		}

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			if (!isKinematic) angularVelocity += Change(torque, mode);
		}

		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddTorque(new Vector3(x, y, z), mode);

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - transform.position, force), mode);
		}

		// The force falls off linearly to nothing at the radius; it pushes away from the centre
		// moved down by the upwards modifier.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0, ForceMode mode = ForceMode.Force)
		{
			float distance = Vector3.Distance(transform.position, explosionPosition);
			if (distance > explosionRadius) return;
			Vector3 direction = (transform.position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
			if (direction.sqrMagnitude == 0) direction = Vector3.up;
			AddForce(direction * explosionForce * (1 - distance / explosionRadius), mode);
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics
	{
		internal static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		static Collider dragged;

		// The nearest box that the ray meets.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default;
			float nearest = float.MaxValue;
			foreach (BoxCollider box in Host.Live<BoxCollider>())
			{
				(Vector3 min, Vector3 max) = box.Box();
				// Because enter starts at 0, a box that holds the ray's origin is hit at distance
				// 0. Unity's raycast does not detect a collider its origin starts inside.
				float enter = 0, exit = float.MaxValue;
				bool missed = false;
				for (int axis = 0; axis < 3 && !missed; axis++)
				{
					float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis), lo = Axis(min, axis), hi = Axis(max, axis);
					if (Math.Abs(d) < 1e-9f)
					{
						missed = o < lo || o > hi;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
					missed = enter > exit;
				}
				if (!missed && enter < nearest)
				{
					nearest = enter;
					hitInfo = new RaycastHit { collider = box };
				}
			}
			return hitInfo.collider != null;
		}

		static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

		// Moves the bodies, then tells the boxes that start or stop overlapping.
		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
			{
				if (body.isKinematic) continue;
				body.transform.position += body.velocity * dt;
				if (!body.freezeRotation && body.angularVelocity.sqrMagnitude > 0)
				{
					body.transform.rotation = Quaternion.AngleAxis(body.angularVelocity.magnitude * dt * 180 / (float)Math.PI, body.angularVelocity) * body.transform.rotation;
				}
			}
			BoxCollider[] boxes = Host.Live<BoxCollider>().OrderBy(b => b.id).ToArray();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Length; i++)
			{
				for (int j = i + 1; j < boxes.Length; j++)
				{
					if ((boxes[i].attachedRigidbody || boxes[j].attachedRigidbody) && Overlap(boxes[i].Box(), boxes[j].Box())) now.Add((boxes[i], boxes[j]));
				}
			}
			foreach ((BoxCollider a, BoxCollider b) in now.Where(p => !touching.Contains(p)).ToArray())
			{
				if (a.isTrigger || b.isTrigger)
				{
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
				}
				else
				{
					a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b });
					b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a });
				}
			}
			// Only pairs with a trigger get an exit message here. Unity also sends OnCollisionExit
			// when solid colliders part, and sends stay messages while they overlap.
			foreach ((BoxCollider a, BoxCollider b) in touching.Where(p => !now.Contains(p) && !p.Item1.destroyed && !p.Item2.destroyed).ToArray())
			{
				if (a.isTrigger || b.isTrigger)
				{
					a.gameObject.SendMessage("OnTriggerExit", b);
					b.gameObject.SendMessage("OnTriggerExit", a);
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
			a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;

		// OnMouseDrag goes each frame the button is held to the collider it went down on.
		internal static void MouseDrag()
		{
			if (Input.GetMouseButtonDown(0))
			{
				dragged = null;
				if (Camera.main is Camera cam && Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit)) dragged = hit.collider;
			}
			if (!Input.GetMouseButton(0) || !dragged) return;
			foreach (MonoBehaviour b in dragged.gameObject.components.OfType<MonoBehaviour>().Where(b => b.enabled && b.gameObject.activeInHierarchy).ToArray())
			{
				Host.Send(b, "OnMouseDrag");
			}
		}
	}

	public static class Physics2D
	{
		// With a zero direction: the box that holds the point.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
			new RaycastHit2D { collider = Host.Live<BoxCollider2D>().FirstOrDefault(b => b.Contains(origin)) };
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		/// <summary>
		/// These are fixed here, while in Unity orthographicSize and nearClipPlane are settable
		/// camera properties with these defaults.
		/// </summary>
		const float orthographicSize = 5, nearClipPlane = 0.3f;
		float aspect => (float)Screen.width / Screen.height;

		/// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
		public static Camera main => Host.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

		// Half the view's height at a depth.
		float HalfHeight(float depth) => orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Math.PI / 360);

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			Vector3 local = new Vector3((2 * position.x / Screen.width - 1) * h * aspect, (2 * position.y / Screen.height - 1) * h, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(local.z);
			return new Vector3((local.x / (h * aspect) + 1) * Screen.width / 2, (local.y / h + 1) * Screen.height / 2, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
		}
	}
}
