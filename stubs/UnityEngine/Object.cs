// Stand-in for UnityEngine (Unity engine): the object model. Object with Unity's "fake null", GameObject,
// Component, Behaviour, MonoBehaviour, ScriptableObject. The frame loop that drives them is StandIn.Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model, in which a destroyed object compares equal to null, and hands
	/// lifetime, cloning, lookups, messages and coroutines to the static Player loop.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		internal Object Copy() { var o = (Object)MemberwiseClone(); o.destroyed = false; return o; }
		string _name = "";
		public virtual string name { get => _name; set => _name = value; }

		static bool Alive(Object o) => o is not null && !o.destroyed;
		public static bool operator ==(Object x, Object y) => ReferenceEquals(x, y) || (!Alive(x) && !Alive(y));
		public static bool operator !=(Object x, Object y) => !(x == y);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static void Destroy(Object obj) => Player.Destroy(obj, 0f);
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}
		public static T Instantiate<T>(T original) where T : Object => (T)Player.Clone(original, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Player.Clone(original, parent);
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		public static Object[] FindObjectsOfType(Type type) => Player.live.Where(g => g.activeInHierarchy)
			.SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.components.Where(type.IsInstanceOfType).Cast<Object>()).ToArray();
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keep, asset, placeholder;
		public Transform transform { get; }
		public GameObject gameObject => this;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			this.asset = asset;
			// Each new GameObject gets a RectTransform here, where Unity gives a plain Transform.
			transform = (Transform)Attach(typeof(RectTransform));
			if (!asset) Player.live.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && !asset && active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (activeInHierarchy) Player.Activated(this);
		}

		internal Component Attach(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			// Only two required types per attribute are read here, unlike Unity's
			// RequireComponent, which can name three.
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var need in new[] { r.m_Type0, r.m_Type1 })
					if (need != null && GetComponent(need) == null) AddComponent(need);
			var c = Attach(type);
			Player.Added(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		/// <summary>On a placeholder object (made for a scene, prefab or serialized field) an engine component that the
		/// code asks for is added on demand, as the real asset would have carried it.</summary>
		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c))
			?? (placeholder && !destroyed && type.Assembly == typeof(Object).Assembly && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract ? AddComponent(type) : null);
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => transform.Tree()
			.Where(t => includeInactive || t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
			return default;
		}

		public static GameObject Find(string name)
		{
			foreach (var g in Player.live.ToArray())
			{
				if (!g.activeInHierarchy) continue;
				if (!name.Contains('/')) { if (g.name == name) return g; continue; }
				var path = name.TrimStart('/');
				var root = path.Split('/')[0];
				if (g.transform.parent is null && g.name == root)
				{
					var f = path == root ? g.transform : g.transform.Find(path.Substring(root.Length + 1));
					if (f != null && f.gameObject.activeInHierarchy) return f.gameObject;
				}
			}
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) => Player.live.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

		/// <summary>Calls the method on every MonoBehaviour of an active object (messages do not reach inactive objects).</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool found = false;
			if (!activeInHierarchy) return;
			foreach (var c in components.ToArray())
			{
				if (c is not MonoBehaviour || c.destroyed) continue;
				var m = Player.FindMethod(c.GetType(), methodName, value);
				if (m == null) continue;
				found = true;
				Player.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get => go?.name; set { if (go is not null) go.name = value; } }
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
		/// <summary>Called by the loop when the component wakes (engine components' own start-up, e.g. play on awake).</summary>
		internal virtual void EngineAwake() { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled here only stores the flag, unlike Unity, which also calls OnEnable or
		/// OnDisable.
		/// </summary>
		public bool enabled { get; set; } = true;
		public bool isActiveAndEnabled => enabled && go != null && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public Coroutine StartCoroutine(IEnumerator routine) => Player.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Player.FindMethod(GetType(), methodName, value);
			return m == null ? null : StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
		}
		public void StopAllCoroutines() => Player.coroutines.Where(c => c.owner == this).ToList().ForEach(c => c.stopped = true);
		public void Invoke(string methodName, float time) => Player.Invoke(this, methodName, time, -1f);
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			var o = (ScriptableObject)Activator.CreateInstance(type, true);
			// The new instance is named after its type here, unlike Unity, which leaves the name
			// empty.
			o.name = type.Name;
			return o;
		}
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal double until;
		internal bool stopped, done;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => predicate();
	}
	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Every operation reports done at once in this stub, unlike Unity, where isDone stays
		/// false while loading runs.
		/// </summary>
		public bool isDone => true;
	}
	public class ResourceRequest : AsyncOperation
	{
		internal Object _asset;
		public Object asset => _asset;
	}
}
