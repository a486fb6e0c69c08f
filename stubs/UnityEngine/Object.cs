// Stand-in of the Unity engine, not Unity itself: objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal static int lastId;
		internal int id = ++lastId;
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => id;

		public static void Destroy(Object obj) => Host.pendingDestroy.Add(obj);
		public static void DontDestroyOnLoad(Object target) => Host.kept.Add(target);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Only a GameObject can be copied here, since a component passed in fails this cast.
			// Unity instead clones the component's whole object and returns the copied component.
			GameObject copy = ((GameObject)(Object)original).Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy) copy.Activate(true);
			return (T)(Object)copy;
		}

		public static T[] FindObjectsOfType<T>() where T : Object =>
			Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Activate(!was);
		}

		// Sends the lifecycle messages down the hierarchy when it comes to be, or stops being, active.
		internal void Activate(bool now)
		{
			foreach (Component c in components.ToArray())
			{
				if (now) Host.Awaken(c);
				else if (c is Behaviour b && b.enabled) b.OnDisabled();
			}
			if (!now) Host.routines.RemoveAll(r => r.owner.gameObject == this);
			foreach (Transform child in transform.children.ToArray())
			{
				if (child.gameObject.active) child.gameObject.Activate(now);
			}
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			foreach (RequireComponent r in typeof(T).GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (!components.Any(c => r.m_Type0.IsInstanceOfType(c))) Attach((Component)Activator.CreateInstance(r.m_Type0));
			}
			Host.constructing = true;
			T component;
			try { component = new T(); } finally { Host.constructing = false; }
			Attach(component);
			return component;
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) Host.Awaken(c);
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray()) Host.Send(c, methodName, value);
		}

		public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

		// Copies this object, its components and its children; the copy wakes when the caller activates it.
		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, active = active };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.Skip(1))
			{
				Component clone = c.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal virtual Component Clone()
		{
			Component c = (Component)MemberwiseClone();
			c.id = ++lastId;
			if (c is MonoBehaviour m) m.awoken = m.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (gameObject != null && gameObject.activeInHierarchy)
				{
					if (value) OnEnabled();
					else OnDisabled();
				}
			}
		}
		internal virtual void OnEnabled() { }
		internal virtual void OnDisabled() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal override void OnEnabled() => Host.Send(this, "OnEnable");
		internal override void OnDisabled() => Host.Send(this, "OnDisable");
		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Host.invokes.Add(new Host.Invoke { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
		public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		public static void print(object message) => Debug.Log(message);
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localSc = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Quaternion localRotation { get => localRot; set => localRot = value; }
		public Vector3 localScale { get => localSc; set => localSc = value; }
		public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }
		internal Vector3 lossyScale => parentTransform == null ? localSc : Vector3.Scale(parentTransform.lossyScale, localSc);

		public Vector3 position
		{
			get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
			set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
			set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 up => rotation * Vector3.up;
		internal Vector3 forward => rotation * Vector3.forward;

		// Keeps the world pose.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				if (value == parentTransform) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
				localSc = value == null ? s : Divide(s, value.lossyScale);
			}
		}

		internal Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		internal Vector3 InverseTransformPoint(Vector3 p) => Divide(Quaternion.Inverse(rotation) * (p - position), lossyScale);
		static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Only direct children are matched, by exact name, whereas Unity's Transform.Find also
		/// follows a slash-separated path down the hierarchy.
		/// </summary>
		public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
	}
}
