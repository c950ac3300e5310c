// Stand-in for the Unity engine (UnityEngine): the host side that Unity's player does.
// Not Unity: a host (the example, the tests) registers scene builders, loads a scene, sets the
// mouse and keys, and runs frames in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each Frame moves Time forward by exactly this amount, unlike Unity, whose frame times
		/// are measured and vary.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int building, frame;
		internal static string pendingScene;

		internal class Invocation { public MonoBehaviour target; public string method; public double due; }

		/// <summary>Every line the engine printed since the last Reset.</summary>
		public static readonly List<string> Lines = new List<string>();
		public static string SceneName { get; private set; }

		public static void Print(string line)
		{
			Lines.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>Drops every object, timer and input state: a fresh engine.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go, false);
			objects.Clear(); pendingDestroy.Clear(); coroutines.Clear(); invokes.Clear();
			pendingScene = null; SceneName = null; frame = 0; Time.now = 0; Lines.Clear();
			Input.mousePosition = Vector3.zero; Input.spaceDown = false;
			for (int i = 0; i < 3; i++) Input.down[i] = Input.up[i] = false;
		}

		public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

		/// <summary>Loads a scene now: what DontDestroyOnLoad did not keep goes, the builder runs.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keep && !go.destroyed) DestroyNow(go, true);
			SceneName = name;
			Print("== scene " + name + " ==");
			Action builder;
			// An unregistered name only logs an error, after the old scene's objects are already
			// destroyed, and sceneLoaded still fires. Unity instead keeps the current scene when a
			// load fails.
			if (!builders.TryGetValue(name, out builder)) Debug.LogError("Scene '" + name + "' is not registered");
			else Build(builder);
			SceneManager.Loaded();
		}

		/// <summary>Runs code that makes objects; their Awake and OnEnable follow once it is done.</summary>
		public static void Build(Action builder)
		{
			// While a build runs, Refresh does nothing, so Awake and OnEnable wait until the
			// builder returns. Unity sends them as each active object gets its component.
			building++;
			try { builder(); }
			finally { building--; }
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Refresh(go);
		}

		/// <summary>Marks an object as a prefab asset: outside the scene, copied by Instantiate.</summary>
		public static GameObject MakePrefab(GameObject go) { go.prefab = true; return go; }

		public static IEnumerable<GameObject> SceneObjects
		{
			get { return objects.Where(o => !o.destroyed && !o.IsPrefab).ToList(); }
		}

		public static void SetMouse(Vector3 screen) { Input.mousePosition = screen; }
		public static void Press(int button) { Input.down[button] = true; }
		public static void Release(int button) { Input.up[button] = true; }
		public static void PressSpace() { Input.spaceDown = true; }

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>One frame in Unity's order.</summary>
		public static void Frame()
		{
			frame++;
			Time.now += FrameTime;
			foreach (Behaviour b in Behaviours()) if (b.live && !b.started && IsLive(b)) { b.started = true; Send(b, "Start"); }
			Physics2D.Step(FrameTime);
			Each("Update");
			foreach (Invocation inv in invokes.Where(i => i.due <= Time.now + 1e-6).ToList())
			{
				invokes.Remove(inv);
				if (inv.target == null) continue;
				MethodInfo m = Find(inv.target.GetType(), inv.method, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
				else Call(inv.target, m, null);
			}
			Resume(false);
			Each("LateUpdate");
			Resume(true);
			foreach (Object o in pendingDestroy.ToList())
			{
				pendingDestroy.Remove(o);
				if (o.destroyed) continue;
				if (o is GameObject) DestroyNow((GameObject)o, true);
				else DestroyComponent((Component)o);
			}
			for (int i = 0; i < 3; i++) Input.down[i] = Input.up[i] = false;
			Input.spaceDown = false;
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		static List<Behaviour> Behaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in objects.ToList())
				foreach (Component c in go.components.ToList())
					if (c is Behaviour) list.Add((Behaviour)c);
			return list;
		}

		static void Each(string message)
		{
			foreach (Behaviour b in Behaviours()) if (b.started && IsLive(b)) Send(b, message);
		}

		internal static bool IsLive(Behaviour b)
		{
			return !b.destroyed && b.enabled && b.owner.activeInHierarchy && !b.owner.IsPrefab;
		}

		/// <summary>Sends Awake, OnEnable and OnDisable where an object's state has changed.</summary>
		internal static void Refresh(GameObject root)
		{
			if (building > 0 || root.IsPrefab) return;
			List<GameObject> tree = new List<GameObject>();
			Gather(root, tree);
			foreach (GameObject go in tree)
			{
				foreach (Component c in go.components.ToList())
				{
					if (c.destroyed) continue;
					bool awake = go.activeInHierarchy;
					if (awake && !c.awoken)
					{
						c.awoken = true;
						c.EngineAwake();
						Send(c, "Awake");
					}
					Behaviour b = c as Behaviour;
					if (b == null) continue;
					bool live = IsLive(b) && b.awoken;
					if (live && !b.live) { b.live = true; Send(b, "OnEnable"); }
					else if (!live && b.live) { b.live = false; Send(b, "OnDisable"); }
				}
				if (!go.activeInHierarchy)
					foreach (Coroutine co in coroutines) if (co.owner.owner == go) co.done = true;
			}
		}

		static void Gather(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform t in go.transform.children.ToList()) Gather(t.gameObject, into);
		}

		internal static void DestroyNow(GameObject go, bool messages)
		{
			List<GameObject> tree = new List<GameObject>();
			Gather(go, tree);
			if (messages)
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToList())
					{
						Behaviour b = c as Behaviour;
						if (b != null && b.live) { b.live = false; Send(b, "OnDisable"); }
						if (c.awoken) Send(c, "OnDestroy");
					}
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				objects.Remove(g);
			}
			if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
		}

		static void DestroyComponent(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.live) { b.live = false; Send(b, "OnDisable"); }
			c.destroyed = true;
			c.owner.components.Remove(c);
		}

		// ---- messages ----
		static MethodInfo Find(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args && !m.ContainsGenericParameters);
			methods[key] = found;
			return found;
		}

		internal static void Send(Component c, string message, params object[] args)
		{
			MethodInfo m = Find(c.GetType(), message, args.Length);
			if (m != null) Call(c, m, args.Length == 0 ? null : args);
		}

		static void Call(object target, MethodInfo m, object[] args)
		{
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		/// <summary>Runs an engine-side callback (an event handler, a tween's end) as Unity would.</summary>
		public static void Safely(Action action)
		{
			try { action(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		// ---- coroutines ----
		internal static void Step(Coroutine co)
		{
			co.waiting = null;
			while (co.stack.Count > 0)
			{
				IEnumerator e = co.stack.Peek();
				bool moved;
				try { moved = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); co.done = true; return; }
				if (!moved) { co.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				co.waiting = y ?? (object)frame;
				WaitForSeconds w = y as WaitForSeconds;
				if (w != null) co.until = Time.now + w.seconds;
				return;
			}
			co.done = true;
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || co.owner == null) { co.done = true; coroutines.Remove(co); continue; }
				object w = co.waiting;
				bool go;
				if (endOfFrame) go = w is WaitForEndOfFrame;
				else if (w is int) go = (int)w < frame;
				else if (w is WaitForSeconds) go = Time.now + 1e-6 >= co.until;
				else if (w is WaitUntil) go = ((WaitUntil)w).predicate();
				else if (w is Coroutine) go = ((Coroutine)w).done;
				else go = !(w is WaitForEndOfFrame);
				if (go) Step(co);
				if (co.done) coroutines.Remove(co);
			}
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? position)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			building++;
			GameObject copy;
			try
			{
				copy = CopyTree(source, null, map);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map.ToList())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			finally { building--; }
			copy.transform.localPosition = position ?? source.transform.position;
			// Only the z angle is copied, unlike Unity's Instantiate, which keeps the original's
			// full rotation.
			copy.transform.localAngle = source.transform.eulerAngles.z;
			Refresh(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null)
			{
				copy.transform.parentTransform = parent;
				parent.children.Add(copy.transform);
			}
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localAngle = source.transform.localAngle;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed) map[c] = copy.AddRaw(c.GetType());
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Behaviour fb = from as Behaviour;
			if (fb != null) ((Behaviour)to).enabled = fb.enabled;
			bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!engineType && !Serializable(f.FieldType)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			return t.IsSerializable && !t.IsGenericType && !t.Assembly.FullName.StartsWith("System");
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!(o is null)) return map.ContainsKey(o) ? map[o] : o;
			Array a = value as Array;
			if (a != null)
			{
				Array b = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			IList l = value as IList;
			if (l != null && value.GetType().IsGenericType)
			{
				IList m = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in l) m.Add(Remap(item, map));
				return m;
			}
			// Any other value is passed through as the same reference, so an object of a
			// [Serializable] class is shared with the original. Unity's Instantiate gives the copy
			// its own instance.
			return value;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { }

	public enum LoadSceneMode { Single }

	public static class SceneManager
	{
		public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

		/// <summary>Loads at the end of the frame, as Unity does.</summary>
		public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }

		internal static void Loaded()
		{
			// Handlers always get an empty Scene and Single, unlike Unity, which passes the loaded
			// scene and its actual mode.
			if (sceneLoaded != null)
				foreach (Delegate d in sceneLoaded.GetInvocationList())
					Engine.Safely(() => ((UnityEngine.Events.UnityAction<Scene, LoadSceneMode>)d)(new Scene(), LoadSceneMode.Single));
		}
	}
}
