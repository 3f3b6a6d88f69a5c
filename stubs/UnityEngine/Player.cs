// Stand-in for UnityEngine (Unity engine): the player loop that Unity runs, as a small public driver for the host
// and tests. One frame loop with a fixed time step drives Awake/Start/Update, coroutines, Invoke, deferred Destroy
// and scene loads; scenes and prefabs are blank placeholders built from the table Placeholders.tsv.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
	public static class Player
	{
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
		static readonly Queue<Action> posted = new Queue<Action>();
		static readonly Queue<(Vector3 pos, bool pressed)> pointer = new Queue<(Vector3, bool)>();
		static readonly Dictionary<(string, Type), Object> assets = new Dictionary<(string, Type), Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static Dictionary<string, string[]> table;
		internal static string sceneName = "", pendingScene;
		static bool endPhase;
		internal sealed class Invocation { public MonoBehaviour owner; public string method; public double at; public float repeat; }
		// Unity's runtime serializes with BinaryFormatter (the quest save); on .NET 10 the player must opt in.
		static Player() => AppContext.SetSwitch("System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization", true);

		/// <summary>Exceptions thrown by game code that the loop called (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		/// <summary>Depth to which the fields of placeholder components are filled.</summary>
		public static int FillDepth = 3;
		/// <summary>The live GameObjects, in creation order.</summary>
		public static IReadOnlyList<GameObject> Objects => live.ToArray();
		public static string SceneName => sceneName;

		/// <summary>Clears every object, the clock, the PlayerPrefs cache and the loaded assets.</summary>
		public static void Reset()
		{
			foreach (var g in live.ToArray()) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
			live.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear(); assets.Clear(); Errors.Clear();
			lock (posted) posted.Clear();
			pointer.Clear();
			Input.pointer = Vector3.zero; Input.pressed = Input.down = Input.up = false;
			Time.frames = 0; sceneName = ""; pendingScene = null;
			PlayerPrefs.Forget(); Random.InitState(0);
			EventSystems.EventSystem.current = null;
		}
		/// <summary>Loads the first scene at once (later loads happen at the end of a frame).</summary>
		public static void LoadFirstScene(string name) => LoadScene(name);

		/// <summary>Queues a callback to run at the start of the next frame; safe from any thread.</summary>
		public static void Post(Action action) { lock (posted) posted.Enqueue(action); }
		/// <summary>Queues a pointer state; each frame takes one, so a press then a release spans two frames.</summary>
		public static void SetPointer(Vector3 screenPos, bool pressed) => pointer.Enqueue((screenPos, pressed));

		public static void Run(float seconds) { var end = Time.time + seconds - Time.step / 2; while (Time.time < end) Step(); }
		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			var end = Time.time + maxSeconds;
			while (!condition()) { if (Time.time >= end) return false; Step(); }
			return true;
		}
		/// <summary>A tap on an object as the UI would deliver it: an interactable Button clicks, a Toggle switches,
		/// pointer-click handlers are called. False when the object is inactive or nothing takes the tap.</summary>
		public static bool Tap(GameObject g)
		{
			if (g == null || !g.activeInHierarchy) return false;
			bool done = false;
			foreach (var c in g.components.ToArray())
			{
				if (c is UI.Selectable s && (!s.interactable || !s.enabled)) continue;
				if (c is UI.Button b) { b.onClick.Invoke(); done = true; }
				else if (c is UI.Toggle t) { t.isOn = t.group == null || t.group.allowSwitchOff ? !t.isOn : true; done = true; }
				else if (c is EventSystems.IPointerClickHandler h) { h.OnPointerClick(new EventSystems.PointerEventData(EventSystems.EventSystem.current) { position = Input.pointer }); done = true; }
			}
			return done;
		}
		public static void Quit() { foreach (var b in behaviours.ToArray()) Message(b, "OnApplicationQuit"); PlayerPrefs.Save(); }

		/// <summary>One frame: posted callbacks, input, Start, Update, Invoke, coroutines, end of frame, destroys, scene load.</summary>
		public static void Step()
		{
			Time.frames++;
			while (true)
			{
				Action a;
				lock (posted) { if (posted.Count == 0) break; a = posted.Dequeue(); }
				try { a(); } catch (Exception e) { Fail(e); }
			}
			var was = Input.pressed;
			if (pointer.Count > 0) (Input.pointer, Input.pressed) = pointer.Dequeue();
			Input.down = Input.pressed && !was; Input.up = !Input.pressed && was;
			foreach (var b in behaviours.ToArray())
				if (!b.destroyed && !b.started && b.isActiveAndEnabled)
				{
					b.started = true;
					if (Message(b, "Start") is IEnumerator e) StartCoroutine(b, e);
				}
			foreach (var b in behaviours.ToArray())
				if (!b.destroyed && b.started && b.isActiveAndEnabled) Message(b, "Update");
			foreach (var i in invokes.ToArray())
			{
				if (i.at > Time.time + 1e-6 || !invokes.Contains(i)) continue;
				if (i.repeat < 0) invokes.Remove(i); else i.at += Math.Max(i.repeat, Time.step);
				if (!i.owner.destroyed) Call(i.owner, FindMethod(i.owner.GetType(), i.method, null), null);
			}
			Resume(false);
			endPhase = true;
			Resume(true);
			endPhase = false;
			foreach (var d in doomed.ToArray())
				if (d.at <= Time.time + 1e-6) { doomed.Remove(d); DestroyNow(d.obj); }
			if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
		}

		// ---- lifecycle ----
		internal static void Fail(Exception e)
		{
			if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
			Errors.Add(e);
			Debug.LogException(e);
		}
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			if (m == null) return null;
			try { return m.Invoke(target, args); } catch (Exception e) { Fail(e); return null; }
		}
		/// <summary>A method by name through the type hierarchy, public or not (virtual dispatch picks the override).</summary>
		internal static MethodInfo FindMethod(Type type, string name, object arg)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = m;
		}
		static object Message(MonoBehaviour b, string name, params object[] args)
		{
			var m = FindMethod(b.GetType(), name, null);
			return m == null || m.GetParameters().Length != args.Length ? null : Call(b, m, args.Length == 0 ? null : args);
		}
		internal static void Added(Component c) { if (c.go.activeInHierarchy) Wake(c); }
		internal static void Activated(GameObject g)
		{
			foreach (var t in g.transform.Tree().ToArray())
				if (t.gameObject.activeInHierarchy)
					foreach (var c in t.gameObject.components.ToArray())
						if (!c.awoken && !c.destroyed && t.gameObject.activeInHierarchy) Wake(c);
		}
		static void Wake(Component c)
		{
			c.awoken = true;
			c.EngineAwake();
			if (c is MonoBehaviour b) { behaviours.Add(b); Message(b, "Awake"); }
		}

		// ---- coroutines and Invoke ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, method = routine.GetType().Name };
			c.stack.Push(routine);
			Advance(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}
		static void Advance(Coroutine c)
		{
			while (true)
			{
				var top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); } catch (Exception e) { Fail(e); more = false; c.stack.Clear(); }
				if (!more)
				{
					if (c.stack.Count > 0) c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; return; }
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator n && y is not CustomYieldInstruction) { c.stack.Push(n); continue; }
				c.wait = y;
				c.until = y is WaitForSeconds w ? Time.time + w.seconds : Time.frames + (y is WaitForEndOfFrame && !endPhase ? 0 : 1);
				return;
			}
		}
		static void Resume(bool end)
		{
			foreach (var c in coroutines.ToArray())
			{
				if (c.stopped || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
				var ready = c.wait switch
				{
					WaitForEndOfFrame => end && Time.frames >= c.until,
					_ when end => false,
					WaitForSeconds => Time.time >= c.until - 1e-6,
					CustomYieldInstruction y => !y.keepWaiting,
					Coroutine o => o.done,
					_ => Time.frames >= c.until,
				};
				if (!ready) continue;
				Advance(c);
				if (c.done) coroutines.Remove(c);
			}
		}
		internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat) =>
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });

		// ---- destroy ----
		internal static void Destroy(Object obj, float t)
		{
			if (obj is null || obj.destroyed) return;
			if ((obj as GameObject ?? (obj as Component)?.go)?.asset == true) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
			doomed.Add((obj, Time.time + t));
		}
		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject g)
			{
				foreach (var t in g.transform.children.ToArray()) DestroyNow(t.gameObject);
				foreach (var c in g.components.ToArray()) Kill(c);
				g.destroyed = true;
				g.transform._parent?.children.Remove(g.transform);
				live.Remove(g);
			}
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else if (obj is Component c) { Kill(c); c.go.components.Remove(c); }
			else obj.destroyed = true;
		}
		static void Kill(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour b && b.awoken) Message(b, "OnDestroy");
			c.destroyed = true;
			if (c is MonoBehaviour m) { behaviours.Remove(m); invokes.RemoveAll(i => i.owner == m); }
		}

		// ---- scenes, prefabs, assets ----
		static Dictionary<string, string[]> Table
		{
			get
			{
				if (table != null) return table;
				table = new Dictionary<string, string[]>();
				var dirs = new[] { AppContext.BaseDirectory }.Concat(AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a.Location != "").Select(a => Path.GetDirectoryName(a.Location)));
				var file = dirs.Select(d => Path.Combine(d, "Placeholders.tsv")).FirstOrDefault(File.Exists);
				if (file == null) return table;
				foreach (var line in File.ReadAllLines(file))
				{
					var l = line.Trim();
					if (l.Length == 0 || l[0] == '#') continue;
					var p = l.Split('\t', 2);
					var k = p[0].Trim();
					var had = table.TryGetValue(k, out var h) ? h : new string[0];
					// a further line for a key adds the entries it does not have yet
					table[k] = had.Concat((p.Length < 2 ? new string[0] : p[1].Split(',')).Select(s => s.Trim()).Where(s => s.Length > 0 && !had.Contains(s))).ToArray();
				}
				return table;
			}
		}
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		/// <summary>An engine object class (component or asset) by name or full name, across the loaded assemblies and the
		/// game's script assembly.</summary>
		public static Type FindType(string name)
		{
			if (types.TryGetValue(name, out var t)) return t;
			for (int pass = 0; pass < 2 && t == null; pass++)
			{
				if (pass == 1) try { Assembly.Load(new AssemblyName("Assembly-CSharp")); } catch { }
				t = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); } })
					.Where(x => (x.FullName == name || x.Name == name) && typeof(Object).IsAssignableFrom(x)).OrderBy(x => x.FullName == name ? 0 : 1).FirstOrDefault();
			}
			if (t == null) Debug.LogWarning("Placeholders: no class " + name);
			return types[name] = t;
		}
		/// <summary>Sets a table entry (as a line of Placeholders.tsv would): a scene "scene:Name" or a Resources path.</summary>
		public static void SetPlaceholder(string key, params string[] classes) => Table[key] = classes;
		/// <summary>The entries of a table line, "[path=]Class[@Tag][>Method]": the path names the object (or the path of objects) made
		/// for the entry, an empty Class makes a blank object, a Tag tags it, a Method (in a prefab) is what its button's click calls.</summary>
		static IEnumerable<(string path, Type type, string tag, string click)> Entries(string key) => (Table.TryGetValue(key, out var names) ? names : new string[0])
			.Select(n => (c: n.Split('>', 2), a: n.Split('>', 2)[0].Split('@', 2), p: n.Split('>', 2)[0].Split('@', 2)[0].Split('=', 2)))
			.Select(e => (path: e.p.Length > 1 ? e.p[0] : null, cls: e.p[e.p.Length - 1], tag: e.a.Length > 1 ? e.a[1] : null, click: e.c.Length > 1 ? e.c[1] : null))
			.Select(e => (e.path, e.cls.Length == 0 ? null : FindType(e.cls), e.tag, e.click)).Where(e => e.Item2 != null || e.path != null);
		/// <summary>Wires a button's click to a method of the placeholder's component that has it, as the inspector would.</summary>
		static void Wire(GameObject root, GameObject button, string method)
		{
			var target = root.GetComponentsInChildren<MonoBehaviour>(true).FirstOrDefault(c => FindMethod(c.GetType(), method, null) != null);
			if (target != null) button.GetComponent<UI.Button>()?.onClick.persistent.Add((target, method));
		}
		static IEnumerable<Type> Classes(string key) => Entries(key).Select(e => e.type).Where(t => t != null);
		/// <summary>The object at a path below a root (or, for a scene, starting with a root's name), made where missing.</summary>
		static GameObject At(List<GameObject> roots, GameObject root, string path, bool asset)
		{
			var parts = path.Split('/');
			var t = root?.transform;
			if (t is null)
			{
				var g = roots.FirstOrDefault(r => r.name == parts[0]);
				if (g is null) roots.Add(g = new GameObject(parts[0]) { active = false, placeholder = true });
				t = g.transform;
			}
			foreach (var part in parts.Skip(root is null || (parts.Length > 1 && parts[0] == root.name) ? 1 : 0))
			{
				var c = t.Find(part.TrimStart('-'));	// "-Name": an object the scene keeps inactive
				if (c is null) { c = new GameObject(part.TrimStart('-'), asset) { placeholder = true, active = part[0] != '-' }.transform; c.SetParent(t, false); }
				t = c;
			}
			return t.gameObject;
		}

		/// <summary>Destroys every object not kept across loads and builds the scene's placeholder: one root per entry
		/// (or the path an entry names). Every object is in place and active before the first Awake, as in a loaded scene.</summary>
		internal static void LoadScene(string name)
		{
			foreach (var g in live.ToArray()) if (g.transform._parent is null && !g.keep) DestroyNow(g);
			doomed.RemoveAll(d => d.obj.destroyed);
			sceneName = name;
			var roots = new List<GameObject>();
			foreach (var (p, t, tag, _) in Entries("scene:" + name))
			{
				var g = At(roots, null, p ?? t.Name, false);
				if (t != null) g.AddComponent(t);
				if (tag != null) g.tag = tag;
			}
			Func<Type, Component> existing = t => roots.Concat(live).SelectMany(g => g.components).FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
			foreach (var g in roots) Fill(g, existing, FillDepth);
			foreach (var g in roots) g.active = true;
			foreach (var g in roots) Activated(g);
		}
		static GameObject Prefab(string name, string key, int depth)
		{
			var g = new GameObject(name, true) { placeholder = true };
			foreach (var (p, t, tag, click) in Entries(key))
			{
				var o = p == null ? g : At(null, g, p, true);
				if (t != null && typeof(Component).IsAssignableFrom(t)) o.AddComponent(t);
				if (tag != null) o.tag = tag;
				if (click != null) Wire(g, o, click);
			}
			Fill(g, t => g.GetComponentsInChildren<Component>(true).FirstOrDefault(c => t.IsInstanceOfType(c)), depth);
			return g;
		}
		internal static Object Asset(string path, Type type)
		{
			if (assets.TryGetValue((path, null), out var a) && (type == null || type.IsInstanceOfType(a))) return a;
			if (type == typeof(Object)) type = null;
			if (assets.TryGetValue((path, type), out a)) return a;
			if (!Table.ContainsKey(path)) Debug.LogError("Resources.Load: no placeholder for " + path + " in Placeholders.tsv");
			var listed = Classes(path).ToList();
			var kind = type ?? listed.FirstOrDefault(t => !typeof(Component).IsAssignableFrom(t)) ?? typeof(GameObject);
			if (kind == typeof(GameObject) || typeof(Component).IsAssignableFrom(kind))
			{
				var g = (GameObject)(assets.TryGetValue((path, typeof(GameObject)), out var p) ? p : assets[(path, typeof(GameObject))] = Prefab(path.Split('/').Last(), path, FillDepth));
				a = kind == typeof(GameObject) ? g : g.GetComponent(kind) ?? g.AddComponent(kind);
			}
			else a = Blank(path, listed.FirstOrDefault(kind.IsAssignableFrom) ?? kind);
			return assets[(path, type)] = a;
		}
		static Object Blank(string path, Type kind)
		{
			var n = path.Split('/').Last();
			Object o = kind == typeof(Sprite) ? Sprite.Create(new Texture2D(100, 100) { name = n }, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f))
				: kind == typeof(Texture2D) || kind == typeof(Texture) ? new Texture2D(100, 100)
				: typeof(ScriptableObject).IsAssignableFrom(kind) ? ScriptableObject.CreateInstance(kind)
				: kind.IsAbstract ? null : (Object)Activator.CreateInstance(kind, true);
			if (o != null) o.name = n;
			return o;
		}
		internal static Object[] AssetsUnder(string path, Type type)
		{
			var listed = Table.TryGetValue(path, out var names) ? names : new string[0];
			if (listed.Length == 0) return new[] { Asset(path, type) }.Where(x => x != null).ToArray();
			return listed.Select((n, i) => Blank(path + "/" + i, FindType(n) ?? type)).Where(x => x != null && (type == null || type.IsInstanceOfType(x))).ToArray();
		}

		// ---- fill of serialized references, as a loaded scene would ----
		static bool Serialized(FieldInfo f) => !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		static IEnumerable<FieldInfo> Fields(Type type, bool engine)
		{
			for (var t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (engine && f.DeclaringType.Assembly == typeof(Object).Assembly ? f.Name != "_parent" && f.Name != "children" && f.Name != "awoken" && f.Name != "started" : Serialized(f))
						yield return f;
		}
		static void Fill(GameObject g, Func<Type, Component> existing, int depth)
		{
			if (depth >= 0) foreach (var c in g.GetComponentsInChildren<Component>(true)) try { Fill(c, existing, depth); } catch (Exception e) { Fail(e); }
		}
		static void Fill(Component c, Func<Type, Component> existing, int depth)
		{
			if (c.GetType().Assembly == typeof(Object).Assembly) return;
			foreach (var f in Fields(c.GetType(), false))
			{
				var ft = f.FieldType;
				var key = f.DeclaringType.Name + "." + f.Name;
				// an array listed in the table is the scene's, not the field's initial value
				if (f.GetValue(c) is not null && !(ft.IsArray && Table.ContainsKey("field:" + key))) continue;
				var own = c.GetType().Name + "." + f.Name;	// a field declared on a base class: the row of the component's own class first
				var row = "field:" + (Table.ContainsKey("field:" + own) ? own : key);
				var listed = Classes(row).ToList();
				var name = ft.IsArray ? f.Name : Entries(row).Select(e => e.path).FirstOrDefault() ?? f.Name;	// the row's path names the field's object
				object v = null;
				if (ft == typeof(GameObject) && Table.ContainsKey("prefab:" + key)) v = Prefab(f.Name, "prefab:" + key, depth - 1);
				else if (ft == typeof(GameObject)) v = ((Transform)Made(c, name, null, listed, existing, depth)).gameObject;
				else if (ft == typeof(Transform) || ft == typeof(RectTransform)) v = Made(c, name, null, listed, existing, depth);
				else if (typeof(Component).IsAssignableFrom(ft))
				{
					if (ft.Assembly != typeof(Object).Assembly && listed.Count == 0) v = existing(ft);
					// a scene's root controller exists once: a field of its type gets it, or stays empty
					var once = ft.Assembly != typeof(Object).Assembly && Table.Keys.Where(k => k.StartsWith("scene:")).SelectMany(Classes).Any(ft.IsAssignableFrom);
					if (v == null && !once && !ft.IsAbstract && !ft.ContainsGenericParameters) v = Made(c, name, ft, listed, existing, depth);
				}
				else if (typeof(ScriptableObject).IsAssignableFrom(ft) && !ft.IsAbstract) v = ScriptableObject.CreateInstance(ft);
				else if (ft.IsArray && ft.GetArrayRank() == 1)
				{
					var et = ft.GetElementType();
					var a = Array.CreateInstance(et, typeof(Object).IsAssignableFrom(et) ? listed.Count : 0);
					for (int i = 0; i < a.Length; i++)
						a.SetValue(!typeof(Component).IsAssignableFrom(et) && et != typeof(GameObject) ? Blank(f.Name + i, listed[i])
							: Made(c, f.Name + i, et == typeof(GameObject) ? null : et, new List<Type> { listed[i] }, existing, depth) is var m && et == typeof(GameObject) ? ((Component)m).gameObject : m, i);
					v = a;
				}
				else if (ft == typeof(string)) v = "";
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
				{
					// a list of objects: the children named field0, field1 ... that the table gives the placeholder
					var list = (System.Collections.IList)Activator.CreateInstance(ft);
					var et = ft.GetGenericArguments()[0];
					for (Transform t; (t = c.transform.Find(f.Name + list.Count)) is not null; )
						list.Add(et == typeof(GameObject) ? t.gameObject : typeof(Component).IsAssignableFrom(et) ? (object)(t.GetComponent(et) ?? t.gameObject.AddComponent(et)) : null);
					v = list;
				}
				else if (ft.IsClass && !ft.IsAbstract && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
					v = Activator.CreateInstance(ft);
				if (v != null) f.SetValue(c, v);
			}
		}
		/// <summary>A blank child named after the field, with the field's component and the ones the table lists for
		/// "field:Class.field"; their fields are filled one level less deep. Returns the component, or the GameObject/Transform.</summary>
		static object Made(Component c, string name, Type ft, List<Type> listed, Func<Type, Component> existing, int depth)
		{
			var t = Child(c, name);
			var main = ft == null || ft == typeof(Transform) ? null : t.GetComponent(ft) ?? t.gameObject.AddComponent(ft);
			foreach (var x in listed) if (typeof(Component).IsAssignableFrom(x) && t.GetComponent(x) == null) t.gameObject.AddComponent(x);
			Fill(t.gameObject, existing, depth - 1);
			return main ?? (object)t;
		}
		/// <summary>The object named after a field: the one the table already made at any depth (the nearest first), or a new blank child.</summary>
		static Transform Child(Component c, string name)
		{
			for (var level = c.transform.children; level.Count > 0; level = level.SelectMany(t => t.children).ToList())
				if (level.FirstOrDefault(t => t.name == name) is Transform named) return named;
			var g = new GameObject(name, c.gameObject.asset) { placeholder = true };
			g.transform.SetParent(c.transform, false);
			return g.transform;
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Transform parent, bool worldPositionStays = false)
		{
			if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = original as GameObject ?? (original as Component)?.gameObject;
			if (src is null)
			{
				var o = original.Copy();
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var root = Copy(src, map);
			root.name = src.name + "(Clone)";
			foreach (var kv in map.ToArray())
				if (kv.Key is Component sc)
					foreach (var f in Fields(sc.GetType(), true)) f.SetValue(kv.Value, Remap(f.GetValue(sc), map));
			if (parent is not null) root.transform.SetParent(parent, worldPositionStays);
			if (root.activeInHierarchy) Activated(root);
			return map[original];
		}
		static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name) { active = src.active, tag = src.tag, layer = src.layer, placeholder = src.placeholder };
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (var c in src.components) if (c is not Transform && !c.destroyed) map[c] = g.Attach(c.GetType());
			foreach (var t in src.transform.children)
			{
				var k = Copy(t.gameObject, map);
				k.transform._parent = g.transform;
				g.transform.children.Add(k.transform);
			}
			return g;
		}
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case Events.UnityEventBase e:
					var ne = (Events.UnityEventBase)Activator.CreateInstance(e.GetType());
					foreach (var (t, call) in e.persistent) ne.persistent.Add(((Object)Remap(t, map), call));
					return ne;
				case Array a:
					var r = (Array)a.Clone();
					for (int i = 0; i < r.Length; i++) r.SetValue(Remap(a.GetValue(i), map), i);
					return r;
				case IList l when v.GetType().IsGenericType:
					var n = (IList)Activator.CreateInstance(v.GetType());
					foreach (var x in l) n.Add(Remap(x, map));
					return n;
				case IDictionary d when v.GetType().GetConstructor(Type.EmptyTypes) != null:
					var nd = (IDictionary)Activator.CreateInstance(v.GetType());
					foreach (DictionaryEntry x in d) nd[x.Key] = x.Value;
					return nd;
				default: return v;
			}
		}
	}
}
