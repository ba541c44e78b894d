// Engine stand-in (not Unity): the host side of the frame loop. The example and the tests build a
// scene from GameObjects, then call Step as Unity's player loop would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator it; public double until; public int frame; }

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<(Object obj, double due)> destroys = new List<(Object, double)>();
		internal static object pendingLoad;
		internal static double now;
		static double fixedTime;
		static int frame;
		static bool inStep;

		/// <summary>Host: runs one frame of the given unscaled length.</summary>
		public static void Step(float seconds)
		{
			inStep = true;
			try
			{
				foreach (GameObject g in roots.ToList()) WakeTree(g);
				foreach (Behaviour b in Behaviours())
					if (b.awake && !b.started && b.Running) { b.started = true; Send(b, "Start"); }
				float scaled = seconds * Time.timeScale;
				now += scaled;
				while (fixedTime + Time.fixedDeltaTime <= now + 1e-6 && Time.timeScale > 0)
				{
					fixedTime += Time.fixedDeltaTime;
					Time.deltaTime = Time.fixedDeltaTime;
					Broadcast("FixedUpdate");
					Physics.Step(Scene().ToList());
				}
				Time.deltaTime = scaled;
				Broadcast("Update");
				foreach (AI.NavMeshAgent agent in Behaviours().OfType<AI.NavMeshAgent>()) agent.Move(scaled);
				foreach (Invocation i in invokes.Where(i => i.due <= now + 1e-6).ToList())
				{
					if (!invokes.Contains(i)) continue;
					if (i.rate >= 0) i.due += Math.Max(i.rate, 1e-4); else invokes.Remove(i);
					MethodInfo m = Find(i.owner.GetType(), i.method);
					if (m == null) Debug.LogError($"Trying to Invoke method: {i.owner.GetType().Name}.{i.method} couldn't be called.");
					else Call(i.owner, m);
				}
				foreach (Routine r in routines.ToList())
					if (routines.Contains(r) && r.frame < frame && r.until <= now + 1e-6) Advance(r);
				Broadcast("LateUpdate");
				foreach (var d in destroys.Where(d => d.due <= now + 1e-6).ToList()) { destroys.Remove(d); DestroyNow(d.obj); }
				if (pendingLoad != null)
				{
					foreach (GameObject g in roots.Where(g => !g.prefab).ToList()) DestroyNow(g);
					invokes.Clear(); routines.Clear(); destroys.Clear();
					Application.loadedLevelName = pendingLoad as string ?? "";
					Application.loadedLevel = pendingLoad is int n ? n : -1;
					Debug.Log("Loaded scene " + pendingLoad);
					pendingLoad = null;
				}
			}
			finally { inStep = false; }
			Input.down.Clear();
			frame++;
		}

		/// <summary>Host: destroys every object and resets time and input.</summary>
		public static void Unload()
		{
			foreach (GameObject g in roots.ToList()) DestroyNow(g);
			invokes.Clear(); routines.Clear(); destroys.Clear();
			pendingLoad = null; now = fixedTime = 0; frame = 0;
			Application.loadedLevelName = ""; Application.loadedLevel = 0;
			Time.timeScale = 1; Time.deltaTime = 0;
			Input.held.Clear(); Input.down.Clear(); Input.axes.Clear(); Input.touching = false;
		}

		/// <summary>Host: marks an object as an asset that Instantiate copies; it never runs itself.</summary>
		public static GameObject Prefab(GameObject g) { g.prefab = true; return g; }

		public static void Press(KeyCode key) { Input.held.Add(key); Input.down.Add(key); }
		public static void Release(KeyCode key) => Input.held.Remove(key);
		public static void SetAxis(string name, float value) => Input.axes[name] = value;
		public static void Touch(Vector3 position) { Input.touching = true; Input.mousePosition = position; }
		public static void Lift() => Input.touching = false;

		internal static GameObject Root(GameObject g) { Transform t = g.transform; while (t.parent != null) t = t.parent; return t.gameObject; }
		/// <summary>Host: every active object of the scene, parents first.</summary>
		public static IEnumerable<GameObject> Scene() => roots.Where(g => !g.prefab).ToList().SelectMany(g => g.Tree(true));
		static List<Behaviour> Behaviours() => Scene().SelectMany(g => g.components.OfType<Behaviour>()).ToList();

		static void Broadcast(string message)
		{
			foreach (Behaviour b in Behaviours())
				if (b.started && b.Running) Send(b, message);
		}

		/// <summary>Awake and OnEnable for what has not woken (inside a frame only), OnEnable again for what was switched back on.</summary>
		internal static void WakeTree(GameObject g, bool reactivated = false)
		{
			if (Root(g).prefab) return;
			foreach (GameObject o in g.Tree(true).ToList())
				foreach (Component c in o.components.ToList())
				{
					// Outside Step, components that have not yet woken are skipped and get Awake
					// at the start of the next Step, whereas Unity calls Awake as soon as an
					// active object is created.
					if (!o.activeInHierarchy || (!c.awake && !inStep)) continue;
					bool woken = !c.awake;
					if (woken) { c.awake = true; Send(c, "Awake"); }
					if ((woken || reactivated) && c is Behaviour b && b.Running) { b.OnEnabled(); Send(b, "OnEnable"); }
				}
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
			return methods[(type, name)] = m;
		}

		static object Call(Component target, MethodInfo m, params object[] args)
		{
			try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Application.Write(e.InnerException, LogType.Exception); return null; }
		}

		/// <summary>Calls a message on one component if its class has it.</summary>
		internal static void Send(Component c, string message, params object[] args)
		{
			if (c is MonoBehaviour && !c.destroyed && Find(c.GetType(), message) is MethodInfo m) Call(c, m, args);
		}

		/// <summary>Calls a message on every behaviour of the object that has it.</summary>
		internal static void SendMessage(GameObject g, string message, params object[] args)
		{
			foreach (Component c in g.components.ToList()) Send(c, message, args);
		}

		internal static void Advance(Routine r)
		{
			r.frame = frame;
			bool more;
			try { more = r.it.MoveNext(); }
			catch (Exception e) { Application.Write(e, LogType.Exception); more = false; }
			if (!more) { routines.Remove(r); return; }
			// Only WaitForSeconds delays the routine; any other yielded value, a nested coroutine
			// included, resumes it on the next Step, whereas Unity waits for a yielded coroutine
			// to finish.
			r.until = r.it.Current is WaitForSeconds w ? now + w.seconds : now;
		}

		/// <summary>
		/// No OnDisable or OnDestroy message is sent to anything destroyed here, unlike Unity,
		/// which sends both.
		/// </summary>
		static void DestroyNow(Object o)
		{
			// Destroying a Transform is silently ignored here, where Unity logs an error.
			if (o.destroyed || o is Transform) return;
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in g.components.ToList()) DestroyNow(c);
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform); else roots.Remove(g);
				g.transform.destroyed = true;
			}
			else if (o is Component c)
			{
				c.gameObject.components.Remove(c);
				invokes.RemoveAll(i => i.owner == c);
				routines.RemoveAll(r => r.owner == c);
			}
			o.destroyed = true;
		}

		/// <summary>Copies an object with its children and components, references inside it pointed at the copy.</summary>
		internal static GameObject Clone(GameObject source, Transform parent)
		{
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, parent, map);
			foreach (Object copy in map.Values.Where(v => v is Component))
				foreach (FieldInfo f in AllFields(copy.GetType()))
					if (f.GetValue(copy) is Object r && map.TryGetValue(r, out Object mapped)) f.SetValue(copy, mapped);
			return clone;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			if (parent != null) g.transform.parent = parent;
			g.SetActive(source.activeSelf);
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			map[source] = g; map[source.transform] = g.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				var copy = (Component)c.Copy();
				copy.gameObject = g; copy.awake = copy.started = false;
				g.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, g.transform, map);
			return g;
		}

		static IEnumerable<FieldInfo> AllFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) yield return f;
		}
	}
}
