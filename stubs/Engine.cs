// Stand-in for the Unity engine's object model: Object, GameObject, components, messages and coroutines.
// Not Unity: only the members the game's scripts call, run by the frame loop in Player.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name;
		public virtual string name { get { return _name; } set { _name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		// Copies the object's GameObject with its children, points fields inside the copy at the copies, and
		// wakes the copy in the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = source.CopyInto(copies);
			foreach (Object o in copies.Values) o.Remap(copies);
			copy.name = source.name + "(Clone)";
			copy.prefab = false;
			copy.transform.parent = null;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (GameObject g in copies.Values.OfType<GameObject>()) g.Wake();
			return copies[original];
		}

		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			// Unity destroys at the end of the frame and sends OnDestroy; here the object compares
			// equal to null at once and no message is sent.
			obj.destroyed = true;
			if (obj is Component c) c.gameObject.components.Remove(c);
			if (obj is GameObject g)
			{
				foreach (Transform child in g.transform.children) Destroy(child.gameObject);
				foreach (Component k in g.components) k.destroyed = true;
				Player.objects.Remove(g);
			}
		}

		void Remap(Dictionary<Object, Object> copies)
		{
			for (Type t = GetType(); t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(this);
					// Only fields holding an Object or an Object array are pointed at the copies;
					// a List of objects still refers to the originals, unlike Unity's Instantiate.
					if (value is Object o && copies.TryGetValue(o, out Object copy)) f.SetValue(this, copy);
					if (value is Object[] array)
					{
						var remapped = (Object[])array.Clone();
						for (int i = 0; i < array.Length; i++)
							if ((object)array[i] != null && copies.TryGetValue(array[i], out copy)) remapped[i] = copy;
						f.SetValue(this, remapped);
					}
				}
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool prefab;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			prefab = Player.makingPrefab;
			Player.objects.Add(this);
			AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			foreach (Type type in components)
				if (type != typeof(RectTransform)) AddComponent(type);
		}

		internal bool inScene { get { return !destroyed && !transform.root.gameObject.prefab; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public static GameObject Find(string name)
		{
			// Unity's Find also takes a path with slashes; this stub matches the whole name only.
			return Player.objects.FirstOrDefault(g => g.name == name && g.inScene && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Player.objects.FirstOrDefault(g => g.tag == tag && g.inScene && g.activeInHierarchy);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			if (!value) return;
			// Deactivating sends no OnDisable here, unlike Unity.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList()) b.Message("OnEnable");
			Wake();
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			if (component is Transform t) transform = t;
			if (!Player.loading) Wake();
			return component;
		}

		/// <summary>
		/// Unity's SendMessage by default logs an error when no behaviour has the method; here
		/// nothing happens.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			object[] args = value == null ? new object[0] : new[] { value };
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Message(methodName, args);
		}

		// Awake and OnEnable, once, for the behaviours of an active object in the scene.
		internal void Wake()
		{
			if (!inScene || !activeInHierarchy) return;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
			{
				b.awoken = true;
				b.Message("Awake");
				if (b.enabled) b.Message("OnEnable");
			}
		}

		internal GameObject CopyInto(Dictionary<Object, Object> copies)
		{
			var copy = (GameObject)MemberwiseClone();
			copies[this] = copy;
			copy.components = components.Select(c => { Component k = c.Copy(); copies[c] = k; return k; }).ToList();
			Player.objects.Add(copy);
			foreach (Transform child in transform.children) child.gameObject.CopyInto(copies);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		List<Routine> routines = new List<Routine>();

		class Routine
		{
			public string name;
			public IEnumerator body;
			public float wakeAt;
			public int frame;
		}

		internal override Component Copy()
		{
			var copy = (MonoBehaviour)base.Copy();
			copy.awoken = copy.started = false;
			copy.routines = new List<Routine>();
			return copy;
		}

		public void StartCoroutine(string methodName)
		{
			var routine = new Routine { name = methodName, body = (IEnumerator)Message(methodName) };
			routines.Add(routine);
			Run(routine);
		}

		public void StopCoroutine(string methodName) { routines.RemoveAll(r => r.name == methodName); }

		void Run(Routine routine)
		{
			routine.frame = Player.frame;
			if (!routine.body.MoveNext()) routines.Remove(routine);
			else routine.wakeAt = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}

		// Resumes, once a frame, each coroutine whose wait is over.
		internal void ResumeCoroutines()
		{
			foreach (Routine r in routines.ToList())
				if (routines.Contains(r) && r.frame != Player.frame && Time.time >= r.wakeAt && !destroyed) Run(r);
		}

		// Calls the named method, private or inherited, with the argument if it takes one.
		internal object Message(string methodName, params object[] args)
		{
			for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= args.Length);
				if (method == null) continue;
				try { return method.Invoke(this, method.GetParameters().Length == 0 ? null : args); }
				catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			}
			return null;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		internal Transform root { get { return parent == null ? this : parent.root; } }
		internal IEnumerable<Transform> children { get { return Player.objects.Select(g => g.transform).Where(t => t.parent == this).ToList(); } }

		public Vector3 position
		{
			// A child's position is its parent's position plus localPosition, ignoring the
			// parent's rotation and scale, which Unity applies.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude > 0)
				rotation = Quaternion.Euler(-(float)(Math.Asin(d.y / d.magnitude) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public class SerializeField : Attribute { }
}
