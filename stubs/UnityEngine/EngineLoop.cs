// Stand-in for the loop Unity runs around the game's scripts: Awake and OnEnable when an object
// comes to life, then each frame Start, FixedUpdate, Update, coroutines, Invoke and the end-of-frame
// Destroy. Time is simulated at 60 frames a second. The host (the start, a test) calls
// Run or RunUntil to play frames, and Reset for an empty scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal sealed class Invocation
		{
			internal readonly MonoBehaviour m_target;
			internal readonly string m_method;
			internal readonly float m_time;
			internal Invocation(MonoBehaviour target, string method, float time) { m_target = target; m_method = method; m_time = time; }
		}

		public const float FrameTime = 1f / 60f;

		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<Object> s_destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> s_invokes = new List<Invocation>();
		static float s_fixedTime;
		static bool s_quit;

		// True once Application.Quit has been called; Run and RunUntil then stop.
		public static bool isQuit { get { return s_quit; } }

		// Empties the scene and sets the clock back, so that each run starts as a fresh player.
		public static void Reset()
		{
			foreach (GameObject go in s_objects)
			{
				foreach (Component c in go.m_components) c.m_bDestroyed = true;
				go.m_bDestroyed = true;
			}
			s_objects.Clear();
			s_destroyQueue.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			Resources.s_assets.Clear();
			Time.Reset();
			Input.Reset();
			s_fixedTime = 0f;
			s_quit = false;
		}

		internal static void Quit() { s_quit = true; }

		public static void Run(int frames)
		{
			for (int i = 0; i < frames && !s_quit; i++) Frame();
		}

		// Plays frames until the condition holds; false if it did not within maxFrames.
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames && !s_quit; i++)
			{
				if (condition()) return true;
				Frame();
			}
			return condition();
		}

		public static void Frame()
		{
			// The clock moves by the fixed FrameTime whatever time the frame really took, while in
			// Unity a frame's time step follows real time.
			Time.Advance(FrameTime);
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.m_started || !Live(mb)) continue;
				mb.m_started = true;
				Call(mb, "Start");
			}
			s_fixedTime += Time.deltaTime;
			while (Time.timeScale > 0f && s_fixedTime >= Time.fixedDeltaTime)
			{
				s_fixedTime -= Time.fixedDeltaTime;
				foreach (MonoBehaviour mb in Behaviours()) if (mb.m_started && Live(mb)) Call(mb, "FixedUpdate");
			}
			foreach (MonoBehaviour mb in Behaviours()) if (mb.m_started && Live(mb)) Call(mb, "Update");
			foreach (Coroutine co in s_coroutines.ToArray()) if (Ready(co)) Step(co);
			s_coroutines.RemoveAll(co => co.m_done);
			foreach (Invocation inv in s_invokes.ToArray())
			{
				if (inv.m_time > Time.time) continue;
				s_invokes.Remove(inv);
				if (Live(inv.m_target)) Call(inv.m_target, inv.m_method);
			}
			Input.EndFrame();
			while (s_destroyQueue.Count > 0)
			{
				Object o = s_destroyQueue[0];
				s_destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			Thread.Sleep(1);
		}

		internal static List<GameObject> Snapshot() { return new List<GameObject>(s_objects); }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_objects)
				foreach (Component c in go.m_components)
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Live(MonoBehaviour mb)
		{
			return !mb.m_bDestroyed && mb.m_enabled && mb.gameObject.inScene && mb.gameObject.activeInHierarchy;
		}

		// Calls Unity's message on a script; an exception is logged and the frame goes on.
		internal static void Call(MonoBehaviour mb, string message)
		{
			MethodInfo m = Messenger.Pick(mb.GetType(), message, null, false);
			if (m != null && m.GetParameters().Length == 0) Messenger.Call(mb, m, null);
		}

		internal static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.m_awake) return;
			mb.m_awake = true;
			Call(mb, "Awake");
			if (mb.m_enabled && !mb.m_bDestroyed) Call(mb, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				if (nowActive && !mb.m_awake) Wake(mb);
				else if (mb.m_enabled) Call(mb, nowActive ? "OnEnable" : "OnDisable");
				if (!nowActive) StopCoroutines(mb);
			}
			foreach (Transform child in go.transform)
				if (child.gameObject.m_active) ActiveChanged(child.gameObject, nowActive);
		}

		static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in s_coroutines) if (co.m_owner == mb) co.m_done = true;
			s_invokes.RemoveAll(inv => inv.m_target == mb);
		}

		internal static void MakeAsset(GameObject go)
		{
			go.m_asset = true;
			s_objects.Remove(go);
			foreach (Transform child in go.transform) MakeAsset(child.gameObject);
		}

		internal static void DestroyNow(Object o)
		{
			if (Object.IsNull(o)) return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = o as Component;
				if (c == null) { o.m_bDestroyed = true; return; }
				// OnDisable is sent here even to a script that is disabled or on an inactive
				// object, and no OnDestroy follows; Unity sends OnDisable only to an enabled
				// script on an active object, then OnDestroy.
				if (c is MonoBehaviour) { Call((MonoBehaviour)c, "OnDisable"); StopCoroutines((MonoBehaviour)c); }
				c.m_bDestroyed = true;
				c.gameObject.m_components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform) DestroyNow(child.gameObject);
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				// Only OnDisable is sent here; Unity also calls OnDestroy on each script of a
				// destroyed object that has been active.
				if (mb != null && go.activeInHierarchy && mb.m_enabled) Call(mb, "OnDisable");
				if (mb != null) StopCoroutines(mb);
				c.m_bDestroyed = true;
			}
			go.transform.SetParentRaw(null);
			go.m_bDestroyed = true;
			s_objects.Remove(go);
		}

		static bool Ready(Coroutine co)
		{
			// Live includes enabled, so turning a script off ends its coroutines here, whereas in
			// Unity they keep running until the object is deactivated or the script is destroyed.
			if (co.m_done || !Live(co.m_owner)) { co.m_done = true; return false; }
			if (co.m_frame >= Time.frameCount) return false;
			if (co.m_wait is WaitForSeconds) return Time.time >= co.m_until;
			if (co.m_wait is Coroutine) return ((Coroutine)co.m_wait).m_done;
			if (co.m_wait is AsyncOperation) return ((AsyncOperation)co.m_wait).isDone;
			if (co.m_wait is WWW) return ((WWW)co.m_wait).isDone;
			return true;
		}

		// Runs a coroutine up to its next yield; a nested IEnumerator runs inside it.
		internal static void Step(Coroutine co)
		{
			while (co.m_stack.Count > 0)
			{
				IEnumerator top = co.m_stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					co.m_done = true;
					return;
				}
				if (!more) { co.m_stack.Pop(); continue; }
				object current = top.Current;
				if (current is IEnumerator) { co.m_stack.Push((IEnumerator)current); continue; }
				co.m_wait = current;
				co.m_frame = Time.frameCount;
				if (current is WaitForSeconds) co.m_until = Time.time + ((WaitForSeconds)current).m_seconds;
				return;
			}
			co.m_done = true;
		}
	}
}
