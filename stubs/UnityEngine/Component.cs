// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: components on a GameObject, with messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public Animation animation
		{
			get { return gameObject.animation; }
		}

		public Collider collider
		{
			get { return gameObject.collider; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T[] GetComponents<T>() where T : Component
		{
			return gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public Component GetComponentInChildren(Type type)
		{
			return gameObject.GetComponentInChildren(type);
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return gameObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			return gameObject.GetComponentsInChildren<T>(includeInactive);
		}

	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled != value)
				{
					_enabled = value;
					Engine.EnabledChanged(this);
				}
			}
		}
	}

	/// <summary>A running coroutine (StartCoroutine's result); a nested IEnumerator runs on the same stack.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly MonoBehaviour owner;
		internal bool done;
		internal object waitingOn;
		internal int frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal bool liveEnabled;
		internal bool registered;
		internal List<Coroutine> coroutines;
		internal List<Engine.Timer> invokes;

		internal void ResetEngineState()
		{
			awoken = false;
			started = false;
			liveEnabled = false;
			registered = false;
			coroutines = null;
			invokes = null;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = Engine.Invoke(this, methodName, value, true);
			return r is IEnumerator e ? Engine.StartCoroutine(this, e) : null;
		}

		public void StopAllCoroutines()
		{
			coroutines?.ForEach(c => c.done = true);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time);
		}

		public void CancelInvoke()
		{
			invokes?.ForEach(t => t.cancelled = true);
		}

		public void CancelInvoke(string methodName)
		{
			invokes?.ForEach(t => t.cancelled |= t.methodName == methodName);
		}
	}
}
