// Stand-in for UnityEngine.Object: names, destruction (null after Destroy), Instantiate (deep copy of a GameObject tree).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;
		internal bool destroyPending;

		public string name
		{
			get { return this is Component c && c.gameObject != null ? c.gameObject.name : _name; }
			set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else _name = value; }
		}

		public int GetInstanceID()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return GetInstanceID();
		}

		/// <summary>Destroys at the end of the current frame (Engine.RunFrame).</summary>
		public static void Destroy(Object obj)
		{
			if (obj == null || obj.destroyPending)
			{
				return;
			}
			obj.destroyPending = true;
			Engine.QueueDestroy(obj);
		}

		public static void Destroy(Object obj, float t)
		{
			if (t <= 0f)
			{
				Destroy(obj);
			}
			else
			{
				Engine.After(t, () => Destroy(obj));
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj != null)
			{
				Engine.DestroyNow(obj);
			}
		}

		public static void DontDestroyOnLoad(Object obj)
		{
		}

		public static Object Instantiate(Object original)
		{
			return Instantiate(original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original, null);
			Transform t = o is GameObject g ? g.transform : (o as Component)?.transform;
			if (t != null)
			{
				t.position = position;
				t.rotation = rotation;
			}
			return o;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original, null);
		}

		internal static Object Instantiate(Object original, Transform parent)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.destroyed = false;
				copy.destroyPending = false;
				copy._name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(srcGo, map);
			clone.name = srcGo.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> kv in map)
			{
				if (kv.Value is Component c && !(c is Transform))
				{
					RemapFields(c, map);
				}
			}
			if (parent != null)
			{
				clone.transform.parent = parent;
			}
			else
			{
				Engine.AddRoot(clone);
			}
			Engine.Activate(clone);
			return original is Component ? map[original] : clone;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, false);
			go.activeSelfField = src.activeSelfField;
			go.isPlaceholder = src.isPlaceholder;
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			Transform st = src.transform;
			Transform t = go.transform;
			t.localPositionField = st.localPositionField;
			t.localRotationField = st.localRotationField;
			t.localScaleField = st.localScaleField;
			map[st] = t;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed)
				{
					continue;
				}
				var cc = (Component)c.MemberwiseClone();
				cc.destroyed = false;
				cc.destroyPending = false;
				cc.gameObject = go;
				if (cc is MonoBehaviour mb)
				{
					mb.ResetEngineState();
				}
				go.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in st.children)
			{
				if (child.gameObject.destroyed)
				{
					continue;
				}
				GameObject cgo = CloneTree(child.gameObject, map);
				cgo.transform.SetParentRaw(t);
			}
			return go;
		}

		static void RemapFields(Component c, Dictionary<Object, Object> map)
		{
			for (Type type = c.GetType(); type != null && type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.DeclaringType == typeof(MonoBehaviour) || f.DeclaringType == typeof(Behaviour) || f.IsInitOnly && f.FieldType.IsValueType)
					{
						continue;
					}
					object v = f.GetValue(c);
					if (v == null)
					{
						continue;
					}
					if (typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						f.SetValue(c, null);
					}
					else if (v is Object o)
					{
						if (map.TryGetValue(o, out Object m))
						{
							f.SetValue(c, m);
						}
					}
					else if (v is Array arr && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						var copy = (Array)arr.Clone();
						for (int i = 0; i < copy.Length; i++)
						{
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m))
							{
								copy.SetValue(m, i);
							}
						}
						f.SetValue(c, copy);
					}
					else if (v is IList list && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)
						&& typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]))
					{
						var copy = (IList)Activator.CreateInstance(f.FieldType);
						foreach (object e in list)
						{
							copy.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
						}
						f.SetValue(c, copy);
					}
				}
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
