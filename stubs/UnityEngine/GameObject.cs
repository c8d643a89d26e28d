// Stand-in for UnityEngine.GameObject: a node of the scene tree holding its components and active flag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		/// <summary>A blank stand-in for missing art: Transform.Find and GetComponent create what is asked for.</summary>
		internal bool isPlaceholder;
		/// <summary>False for assets (Resources.Load results): they get no life-cycle calls and are not scene roots.</summary>
		internal bool inScene;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			var t = new Transform();
			t.gameObject = this;
			components.Add(t);
			if (inScene)
			{
				Engine.AddRoot(this);
			}
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return activeSelfField; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parentField)
				{
					if (!t.gameObject.activeSelfField)
					{
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>The old (Unity 3) flag: reads activeInHierarchy, writes SetActive.</summary>
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfField == value)
			{
				return;
			}
			activeSelfField = value;
			Engine.Activate(this);
		}

		public void SetActiveRecursively(bool state)
		{
			SetFlagRecursively(this, state);
			Engine.Activate(this);
		}

		static void SetFlagRecursively(GameObject go, bool state)
		{
			go.activeSelfField = state;
			foreach (Transform c in go.transform.children)
			{
				SetFlagRecursively(c.gameObject, state);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform))
			{
				return transform;
			}
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObject = this;
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed)
				{
					return c;
				}
			}
			// On a placeholder, a missing component is added and returned: a BoxCollider when
			// Collider is asked for, the type itself otherwise. Unity's GetComponent never adds a
			// component and gives null when none matches. Here an abstract type other than
			// Collider still gives null.
			if (isPlaceholder && typeof(Component).IsAssignableFrom(type))
			{
				Type concrete = type == typeof(Collider) ? typeof(BoxCollider) : type;
				return concrete.IsAbstract ? null : AddComponent(concrete);
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			var list = new List<T>();
			foreach (Component c in components)
			{
				if (c is T t && !c.destroyed)
				{
					list.Add(t);
				}
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return (T)GetComponentInChildren(typeof(T));
		}

		public Component GetComponentInChildren(Type type)
		{
			Component found = FindInChildren(this, type);
			// On a placeholder with no match in its active subtree, the lookup falls back to
			// GetComponent, which adds the component to this object itself.
			if (found == null && isPlaceholder)
			{
				return GetComponent(type);
			}
			return found;
		}

		static Component FindInChildren(GameObject go, Type type)
		{
			if (!go.activeInHierarchy)
			{
				return null;
			}
			foreach (Component c in go.components)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed)
				{
					return c;
				}
			}
			foreach (Transform t in go.transform.children)
			{
				Component r = FindInChildren(t.gameObject, type);
				if (r != null)
				{
					return r;
				}
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			var list = new List<T>();
			CollectInChildren(this, includeInactive, list);
			return list.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list) where T : Component
		{
			if (!includeInactive && !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.components)
			{
				if (c is T t && !c.destroyed)
				{
					list.Add(t);
				}
			}
			foreach (Transform t in go.transform.children)
			{
				CollectInChildren(t.gameObject, includeInactive, list);
			}
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour mb && !c.destroyed)
				{
					received |= Engine.Call(mb, methodName, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>Finds an active object by name anywhere in the scene, or by path ("A/B", "/A/B") from a root.</summary>
		public static GameObject Find(string name)
		{
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			foreach (GameObject root in Engine.Roots)
			{
				if (!root.activeSelfField || root.destroyed)
				{
					continue;
				}
				if (slash >= 0)
				{
					if (root.name == path.Substring(0, slash))
					{
						Transform t = root.transform.FindExisting(path.Substring(slash + 1));
						if (t != null && t.gameObject.activeInHierarchy)
						{
							return t.gameObject;
						}
					}
				}
				else if (!name.StartsWith("/"))
				{
					GameObject g = FindByName(root, path);
					if (g != null)
					{
						return g;
					}
				}
				else if (root.name == path)
				{
					return root;
				}
			}
			return null;
		}

		static GameObject FindByName(GameObject go, string name)
		{
			if (!go.activeSelfField || go.destroyed)
			{
				return null;
			}
			if (go.name == name)
			{
				return go;
			}
			foreach (Transform t in go.transform.children)
			{
				GameObject g = FindByName(t.gameObject, name);
				if (g != null)
				{
					return g;
				}
			}
			return null;
		}
	}
}
