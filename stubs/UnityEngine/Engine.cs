// Stand-in for the Unity player loop: the host drives frames (Engine.RunFrame) and the life-cycle messages, coroutines, Invoke and deferred Destroy run from here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The frame loop the host calls. Per RunFrame: time advances by FrameStep; Start (first time), Update, coroutines,
	/// Invoke timers, LateUpdate, then pending Destroy calls; keys pressed for the frame are released.
	/// </summary>
	public static class Engine
	{
		internal sealed class Timer
		{
			internal MonoBehaviour owner;
			internal string methodName;
			internal float due;
			internal bool cancelled;
		}

		/// <summary>Game seconds per frame; the host sets it (default 1/30 s).</summary>
		public static float FrameStep = 1f / 30f;
		/// <summary>Called with every exception thrown by a message, coroutine or Invoke (Unity logs those and carries on). Default: Debug.LogException.</summary>
		public static Action<Exception> OnException = Debug.LogException;

		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static IEnumerable<GameObject> Roots => roots.ToArray();

		/// <summary>The scene's root objects (active or not), in creation order.</summary>
		public static GameObject[] RootObjects => roots.FindAll(g => !g.destroyed).ToArray();

		/// <summary>Runs one frame.</summary>
		public static void RunFrame()
		{
			Time.Advance(FrameStep);
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.liveEnabled && !mb.started && !mb.destroyed)
				{
					mb.started = true;
					Call(mb, "Start", null);
				}
			}
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.liveEnabled && mb.started && !mb.destroyed)
				{
					Call(mb, "Update", null);
				}
			}
			StepCoroutines();
			RunTimers();
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.liveEnabled && mb.started && !mb.destroyed)
				{
					Call(mb, "LateUpdate", null);
				}
			}
			FlushDestroyed();
			Input.EndFrame();
		}

		/// <summary>Runs frames until at least the given game seconds have passed.</summary>
		public static void RunFor(float seconds)
		{
			float end = Time.time + seconds;
			do
			{
				RunFrame();
			}
			while (Time.time < end - 1E-4f);
		}

		/// <summary>Sends OnApplicationPause(paused) to every live MonoBehaviour.</summary>
		public static void Pause(bool paused)
		{
			Broadcast("OnApplicationPause", paused);
		}

		/// <summary>True once Quit has run (the host stops its loop).</summary>
		public static bool HasQuit { get; private set; }

		/// <summary>Sends OnApplicationQuit to every live MonoBehaviour and saves PlayerPrefs.</summary>
		public static void Quit()
		{
			HasQuit = true;
			Broadcast("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		static void Broadcast(string message, object arg)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (!mb.destroyed && mb.awoken)
				{
					Call(mb, message, arg);
				}
			}
		}

		internal static void AddRoot(GameObject go)
		{
			go.inScene = true;
			if (!roots.Contains(go))
			{
				roots.Add(go);
			}
		}

		internal static void RemoveRoot(GameObject go)
		{
			roots.Remove(go);
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb && c.gameObject.inScene)
			{
				Register(mb);
				Refresh(mb);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b is MonoBehaviour mb && mb.registered)
			{
				Refresh(mb);
			}
		}

		/// <summary>After an active flag changed: Awake, OnEnable and OnDisable for the subtree as needed.</summary>
		internal static void Activate(GameObject go)
		{
			if (!go.inScene)
			{
				return;
			}
			var list = new List<MonoBehaviour>();
			Collect(go, list);
			list.ForEach(Register);
			foreach (MonoBehaviour mb in list)
			{
				Refresh(mb);
			}
		}

		internal static void ParentChanged(GameObject go)
		{
			Activate(go);
		}

		static void Register(MonoBehaviour mb)
		{
			if (!mb.registered)
			{
				mb.registered = true;
				behaviours.Add(mb);
			}
		}

		static void Collect(GameObject go, List<MonoBehaviour> list)
		{
			go.inScene = true;
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour mb && !c.destroyed)
				{
					list.Add(mb);
				}
			}
			foreach (Transform t in go.transform.children)
			{
				Collect(t.gameObject, list);
			}
		}

		static void Refresh(MonoBehaviour mb)
		{
			if (mb.destroyed || mb.gameObject == null)
			{
				return;
			}
			bool active = mb.gameObject.activeInHierarchy;
			if (active && !mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake", null);
			}
			bool live = active && mb.enabled && !mb.destroyed;
			if (live == mb.liveEnabled)
			{
				return;
			}
			mb.liveEnabled = live;
			if (live)
			{
				Call(mb, "OnEnable", null);
			}
			else
			{
				if (!active)
				{
					mb.StopAllCoroutines();
				}
				Call(mb, "OnDisable", null);
			}
		}

		internal static void QueueDestroy(Object obj)
		{
			destroyQueue.Add(obj);
		}

		static void FlushDestroyed()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in batch)
				{
					DestroyNow(o);
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
			{
				return;
			}
			if (obj is GameObject go)
			{
				foreach (Transform t in go.transform.children.ToArray())
				{
					DestroyNow(t.gameObject);
				}
				foreach (Component c in go.components.ToArray())
				{
					DestroyComponent(c);
				}
				go.transform.SetParentRaw(null);
				roots.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is Transform)
				{
					Debug.LogError("Destroying the transform component is not allowed.");
					return;
				}
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.liveEnabled)
				{
					mb.liveEnabled = false;
					Call(mb, "OnDisable", null);
				}
				if (mb.awoken)
				{
					Call(mb, "OnDestroy", null);
				}
				mb.StopAllCoroutines();
				mb.CancelInvoke();
				mb.registered = false;
				behaviours.Remove(mb);
			}
			c.destroyed = true;
		}

		#region Coroutines and Invoke

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine(owner, routine);
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			(owner.coroutines ??= new List<Coroutine>()).Add(co);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void StepCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed)
				{
					co.done = true;
				}
				else if (co.frame != Time.frameCount && Ready(co.waitingOn))
				{
					Step(co);
				}
			}
			coroutines.RemoveAll(c => c.done && c.owner.coroutines.Remove(c) | true);
		}

		static bool Ready(object wait)
		{
			switch (wait)
			{
				case float due:
					return Time.time >= due - 1E-5f;
				case Coroutine other:
					return other.done;
				default:
					return true;
			}
		}

		/// <summary>Runs the coroutine to its next yield (nested enumerators run on its stack).</summary>
		static void Step(Coroutine co)
		{
			co.waitingOn = null;
			co.frame = Time.frameCount;
			while (!co.done && co.stack.Count > 0)
			{
				IEnumerator e = co.stack.Peek();
				bool more;
				try
				{
					more = e.MoveNext();
				}
				catch (Exception ex)
				{
					OnException(ex);
					co.done = true;
					return;
				}
				if (!more)
				{
					co.stack.Pop();
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				if (y is WaitForSeconds w)
				{
					co.waitingOn = Time.time + w.seconds;
				}
				else if (y is Coroutine other)
				{
					if (other.done)
					{
						continue;
					}
					co.waitingOn = other;
				}
				return;
			}
			co.done = true;
			foreach (Coroutine waiting in coroutines.ToArray())
			{
				if (waiting.waitingOn == co && !waiting.done)
				{
					Step(waiting);
				}
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float time)
		{
			var t = new Timer { owner = owner, methodName = methodName, due = Time.time + time };
			(owner.invokes ??= new List<Timer>()).Add(t);
			timers.Add(t);
		}

		static void RunTimers()
		{
			foreach (Timer t in timers.ToArray())
			{
				if (!t.cancelled && Time.time >= t.due - 1E-5f)
				{
					t.cancelled = true;
					if (!t.owner.destroyed)
					{
						Call(t.owner, t.methodName, null);
					}
				}
			}
			timers.RemoveAll(t => t.cancelled && t.owner.invokes.Remove(t) | true);
		}

		#endregion

		#region Messages by reflection

		/// <summary>Calls the named message (public or private, with no or one parameter) on the behaviour; false if it has none.</summary>
		internal static bool Call(MonoBehaviour mb, string methodName, object arg)
		{
			MethodInfo m = Find(mb.GetType(), methodName);
			if (m == null)
			{
				return false;
			}
			Run(mb, m, arg);
			return true;
		}

		internal static object Invoke(MonoBehaviour mb, string methodName, object arg, bool required)
		{
			MethodInfo m = Find(mb.GetType(), methodName);
			if (m == null)
			{
				if (required)
				{
					Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				}
				return null;
			}
			return Run(mb, m, arg);
		}

		static object Run(MonoBehaviour mb, MethodInfo m, object arg)
		{
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && arg == null && ps[0].ParameterType.IsValueType)
				{
					arg = Activator.CreateInstance(ps[0].ParameterType);
				}
				return m.Invoke(mb, ps.Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException ex)
			{
				OnException(ex.InnerException ?? ex);
			}
			return null;
		}

		static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
					{
						found = m;
						break;
					}
				}
				if (found != null)
				{
					break;
				}
			}
			methods[(type, name)] = found;
			return found;
		}

		#endregion
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float step)
		{
			// Every frame advances by the same FrameStep, while Unity measures deltaTime from real
			// frame time. Game time here depends only on how many frames the host runs.
			deltaTime = step;
			time += deltaTime;
			// Nothing in this stub resets timeSinceLevelLoad, so it always equals time. Unity
			// restarts it when a scene loads.
			timeSinceLevelLoad += deltaTime;
			frameCount++;
		}
	}
}
