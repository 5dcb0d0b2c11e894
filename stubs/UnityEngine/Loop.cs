// Stand-in-only: the frame loop that Unity's player runs. The host and the tests drive it: each
// Frame() is 1/60 s of simulated time (no wall clock), with Start, FixedUpdate and physics steps,
// Update, coroutines and Invoke, then the end-of-frame destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Loop
	{
		public const float FrameTime = 1f / 60f;

		internal class Invocation { public MonoBehaviour owner; public string method; public float at; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static float fixedAccumulator;

		/// <summary>Exceptions that scripts threw; like Unity, the loop logs them and goes on.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		/// <summary>Runs one frame.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			// Real time moves by exactly one frame step per call rather than by the wall clock as
			// in Unity, and deltaTime is always that step times timeScale instead of the measured
			// frame length.
			Time.realtimeSinceStartup += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;

			foreach (Behaviour b in behaviours.ToArray())
				if (b.live && !b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }

			float frameDelta = Time.deltaTime;
			fixedAccumulator += frameDelta;
			while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime) {
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (Behaviour b in behaviours.ToArray()) if (b.live && b.started && !b.destroyed) Call(b, "FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				foreach (Coroutine co in coroutines.ToArray()) if (co.wait is WaitForFixedUpdate) Step(co);
			}
			Time.deltaTime = frameDelta;

			foreach (Behaviour b in behaviours.ToArray()) if (b.live && b.started && !b.destroyed) Call(b, "Update");

			foreach (Invocation i in invokes.ToArray()) {
				if (i.at > Time.time) continue;
				invokes.Remove(i);
				if (i.owner) Call(i.owner, i.method);
			}
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.steppedFrame == Time.frameCount) continue;
				WaitForSeconds w = co.wait as WaitForSeconds;
				Coroutine other = co.wait as Coroutine;
				// WaitForSeconds resumes once Time.time reaches its end, a yielded coroutine once
				// it is done, and WaitForFixedUpdate only in the fixed steps above; any other
				// yielded value resumes in the next frame's pass, because the steppedFrame check
				// skips a routine already stepped this frame, so a yield that Unity resumes later
				// in the same frame, such as WaitForEndOfFrame, comes one frame late here.
				if (w != null ? Time.time >= co.resumeAt : other != null ? other.done : !(co.wait is WaitForFixedUpdate)) Step(co);
			}

			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray()) {
				if (d.Value > Time.time) continue;
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
			Input.EndFrame();
		}

		/// <summary>Runs frames for the given simulated seconds.</summary>
		public static void Run(float seconds)
		{
			int frames = Mathf.CeilToInt(seconds / FrameTime - 0.001f);
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>Destroys every object and clears the stand-ins' state, as a fresh start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); errors.Clear();
			fixedAccumulator = 0f;
			Time.Reset();
			Input.Reset();
			Physics.Reset();
			Application.Reset();
			Social.Reset();
			AudioSource.played.Clear();
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { owner = owner, name = name };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.steppedFrame = Time.frameCount;
			co.wait = null;
			while (true) {
				if (!co.owner || !co.owner.gameObject.activeInHierarchy || co.stack.Count == 0) { Finish(co); return; }
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); Finish(co); return; }
				if (!more) { co.stack.Pop(); continue; }
				object current = top.Current;
				if (current is IEnumerator) { co.stack.Push((IEnumerator)current); continue; }
				co.wait = current;
				if (current is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)current).seconds;
				if (!co.owner) Finish(co);
				return;
			}
		}

		static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			GameObject go = o as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
				return;
			}
			Component comp = (Component)o;
			Behaviour b = comp as Behaviour;
			if (b != null) {
				if (b.live) { b.live = false; Call(b, "OnDisable"); }
				if (b.awoken) Call(b, "OnDestroy");
				behaviours.Remove(b);
				coroutines.RemoveAll(co => co.owner == b);
			}
			comp.destroyed = true;
			if (!(comp is Transform)) comp.gameObject.components.Remove(comp);
		}

		internal static MethodInfo Find(Type type, string name, int parameters)
		{
			string key = type.FullName + ":" + name + ":" + parameters;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
			methods[key] = found;
			return found;
		}

		internal static void Call(Component target, string name) { Call(target, name, null, false); }

		/// <summary>Calls a message on a component: with the value when it takes one, else without.</summary>
		internal static void Call(Component target, string name, object value, bool withValue)
		{
			MethodInfo m = (withValue ? Find(target.GetType(), name, 1) : null) ?? Find(target.GetType(), name, 0);
			if (m == null) return;
			try { m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { value } : null); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static void Report(Exception e)
		{
			errors.Add(e);
			Console.Error.WriteLine(e);
		}

		/// <summary>Rethrows the first script exception, for tests.</summary>
		public static void ThrowErrors()
		{
			if (errors.Count == 0) return;
			Exception e = errors[0];
			errors.Clear();
			ExceptionDispatchInfo.Capture(e).Throw();
		}
	}
}
