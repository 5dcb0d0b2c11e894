// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour with Unity's lifecycle messages, coroutines, Invoke and SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal readonly int id = ++nextId;
		internal bool destroyed;
		string _name = string.Empty;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t) { if (o) Loop.destroyQueue.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }
		public static void DestroyImmediate(Object o) { Loop.DestroyNow(o); }

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go) go.transform.root.gameObject.kept = true;
		}

		/// <summary>Clones a prefab that Resources.Load gave.</summary>
		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			if (go == null || go.prefab == null) throw new NotSupportedException("only prefabs from Resources are instantiated");
			return Prefab.Build(go.prefab, go.name + "(Clone)");
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Loop.objects.ToArray()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Object[] array = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(array);
			return array;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, kept;
		internal Prefab prefab;
		readonly Transform _transform;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			_transform = new Transform();
			_transform.gameObject = this;
			components.Add(_transform);
			if (inScene) Loop.objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Behaviour b = c as Behaviour;
			if (b != null) {
				Loop.behaviours.Add(b);
				if (activeInHierarchy) b.Activate();
			}
			return c;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found) where T : Component
		{
			if (!t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.components) if (!c.destroyed && c is T) found.Add((T)c);
			foreach (Transform child in t.children.ToArray()) Collect(child, found);
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Propagate(transform, activeInHierarchy);
		}

		internal static void Propagate(Transform t, bool nowActive)
		{
			foreach (Component c in t.gameObject.components.ToArray()) {
				Behaviour b = c as Behaviour;
				if (b == null || b.destroyed) continue;
				if (nowActive) b.Activate(); else b.Deactivate();
			}
			foreach (Transform child in t.children.ToArray()) if (child.gameObject.active) Propagate(child, nowActive);
		}

		public bool CompareTag(string value) { return tag == value; }

		public static GameObject FindGameObjectWithTag(string value)
		{
			foreach (GameObject go in Loop.objects) if (go.activeInHierarchy && go.tag == value) return go;
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray()) if (!c.destroyed) Loop.Call(c, methodName, value, true);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public bool CompareTag(string value) { return gameObject.CompareTag(value); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool awoken, started, live;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (!awoken) return;
				if (value) Activate(); else Deactivate();
			}
		}

		internal void Activate()
		{
			if (!gameObject.activeInHierarchy) return;
			if (!awoken) { awoken = true; Loop.Call(this, "Awake"); }
			if (_enabled && !live && !destroyed) { live = true; Loop.Call(this, "OnEnable"); }
		}

		internal void Deactivate()
		{
			if (live) { live = false; Loop.Call(this, "OnDisable"); }
			if (!gameObject.activeInHierarchy) Loop.coroutines.RemoveAll(co => co.owner == this);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Loop.Start(this, routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Loop.Find(GetType(), methodName, 0);
			return Loop.Start(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName) { Loop.coroutines.RemoveAll(co => co.owner == this && co.name == methodName); }

		public void Invoke(string methodName, float time) { Loop.invokes.Add(new Loop.Invocation { owner = this, method = methodName, at = Time.time + time }); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float resumeAt;
		internal int steppedFrame;
		internal bool done;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
