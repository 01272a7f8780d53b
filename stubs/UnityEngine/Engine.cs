// The engine loop that Unity itself runs: waking, the frame's message order, coroutines, invokes, destroys and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public double at; public float repeat; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		internal static List<Component> wakeQueue;
		internal static int pendingLevel = -1, loadedLevel = -1;
		internal static long frame;
		internal static double time;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		internal static void Reset()
		{
			objects = new List<GameObject>(); pendingDestroy = new List<Object>();
			coroutines = new List<Coroutine>(); invokes = new List<Invocation>();
			levels = new Dictionary<int, Action>(); wakeQueue = null;
			pendingLevel = loadedLevel = -1; frame = 0; time = 0;
			Physics.Reset();
		}

		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.isPrefab).ToList(); }

		static IEnumerable<Component> LiveComponents()
		{
			return SceneObjects().Where(g => g.IsLive).SelectMany(g => g.components.ToList()).Where(c => !c.destroyed).ToList();
		}

		internal static MethodInfo FindMessage(Type type, string name)
		{
			if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
			return messages[(type, name)] = found;
		}

		internal static object Send(Component c, string name, params object[] args)
		{
			MethodInfo m = FindMessage(c.GetType(), name);
			// A message that declares fewer parameters than are sent is skipped here. So an
			// OnCollisionEnter() with no Collision parameter is never called, unlike Unity, which
			// calls it without the argument.
			if (m == null || m.GetParameters().Length != args.Length) return null;
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { Host.ReportError(e.InnerException); return null; }
		}

		// New components: a level's wait until its builder returns, others wake at once if live.
		internal static void Created(Component c)
		{
			if (wakeQueue != null) wakeQueue.Add(c);
			else if (c.gameObject.IsLive && !c.gameObject.isPrefab) Wake(c);
		}

		static void Wake(Component c)
		{
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			Send(c, "Awake");
			if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.IsLive) Send(c, "OnEnable");
		}

		internal static void Activated(GameObject g)
		{
			if (g.isPrefab) return;
			foreach (Component c in g.components.ToList())
				if (!c.awoken) Wake(c);
				else if (c is Behaviour b && b.enabled) Send(c, "OnEnable");
		}

		internal static void Deactivated(GameObject g)
		{
			foreach (Component c in g.components.ToList())
				if (c.awoken && c is Behaviour b && b.enabled) Send(c, "OnDisable");
			foreach (Coroutine co in coroutines) if (co.owner.gameObject == g) co.done = true;
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				foreach (Transform t in go.transform.SelfAndDescendants().Reverse().ToList())
				{
					if (t.gameObject.IsLive && !t.gameObject.isPrefab) Deactivated(t.gameObject);
					foreach (Component c in t.gameObject.components) c.destroyed = true;
					t.gameObject.destroyed = true;
					objects.Remove(t.gameObject);
				}
				go.transform.parent?.RemoveChild(go.transform);
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c.awoken && c is Behaviour b && b.enabled && c.gameObject.IsLive) Send(c, "OnDisable");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
			coroutines.RemoveAll(co => co.owner == null);
			invokes.RemoveAll(i => i.owner == null);
		}

		internal static void Advance(Coroutine co)
		{
			if (co.done) return;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Host.ReportError(e); more = false; }
			co.waitingFor = null;
			if (!more) { co.done = true; return; }
			object current = co.routine.Current;
			if (current is WaitForSeconds w) co.resumeAt = time + w.seconds;
			else if (current is Coroutine inner) co.waitingFor = inner;
			else co.resumeAt = time + Time.fixedDeltaTime / 2;   // null or 0: the next frame
		}

		// One frame, in Unity's order.
		internal static void Step()
		{
			frame++;
			// Every frame here lasts exactly fixedDeltaTime (0.02 s), so each Step runs one
			// FixedUpdate and one Update. In Unity, frame length varies, and a frame may run zero
			// or several FixedUpdates.
			time = frame * (double)Time.fixedDeltaTime;
			Input.NextFrame();
			foreach (Component c in LiveComponents())
				if (c is MonoBehaviour mb && mb.enabled && mb.awoken && !mb.started && !mb.destroyed)
				{
					mb.started = true;
					if (Send(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
				}
			foreach (Component c in LiveComponents()) if (IsRunning(c)) Send(c, "FixedUpdate");
			Physics.Step();
			foreach (Component c in LiveComponents()) if (IsRunning(c)) Send(c, "Update");
			foreach (Invocation i in invokes.ToList())
			{
				if (i.at > time + 1e-6 || !invokes.Contains(i)) continue;
				if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
				if (i.owner != null) Send(i.owner, i.method);
			}
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done) continue;
				if (co.owner == null || !co.owner.gameObject.IsLive) co.done = true;
				else if (co.waitingFor != null ? co.waitingFor.done : co.resumeAt <= time + 1e-6) Advance(co);
			}
			coroutines.RemoveAll(co => co.done);
			EndOfFrame();
		}

		static bool IsRunning(Component c) { return c is MonoBehaviour mb && mb.enabled && mb.started && !mb.destroyed && mb.gameObject.IsLive; }

		internal static void EndOfFrame()
		{
			FlushDestroys();
			if (pendingLevel < 0) return;
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject g in SceneObjects().Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(g);
			foreach (GameObject g in objects.Where(g => g.isPrefab).ToList()) DestroyNow(g);
			wakeQueue = new List<Component>();
			levels[level]();
			List<Component> queue = wakeQueue;
			wakeQueue = null;
			loadedLevel = level;
			foreach (Component c in queue) if (c.gameObject.IsLive && !c.gameObject.isPrefab) Wake(c);
			FlushDestroys();
		}

		static void FlushDestroys()
		{
			List<Object> list = pendingDestroy;
			pendingDestroy = new List<Object>();
			foreach (Object o in list) DestroyNow(o);
		}
	}
}
