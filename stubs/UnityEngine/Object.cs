// Stand-in for UnityEngine.Object: names, destruction (null after Destroy), Instantiate (deep copy of a GameObject tree).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Gives engine objects a name and a destroyed state that makes them compare equal to null and
	/// read as false. Destroy flags an object and queues it with Engine. Instantiate copies a
	/// GameObject tree, remaps references through a map from originals to copies, and adds the copy
	/// to Engine as an active root.
	/// </summary>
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

		/// <summary>
		/// Compares references only. Unity's Equals also treats a destroyed object as equal to
		/// null.
		/// </summary>
		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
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

		/// <summary>Copies the whole tree with its components (fields that point into the tree are pointed at the copies) as a new scene root.</summary>
		public static Object Instantiate(Object original)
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
			clone.transform.localPositionField = srcGo.transform.position;
			clone.transform.localRotationField = srcGo.transform.rotation;
			foreach (KeyValuePair<Object, Object> kv in map)
			{
				if (kv.Value is Component c && !(c is Transform))
				{
					RemapFields(c, map);
				}
			}
			Engine.AddRoot(clone);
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
				// MemberwiseClone copies every field, including private unserialized ones. Unity's
				// Instantiate copies only serialized fields.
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
					if (f.DeclaringType == typeof(MonoBehaviour) || f.DeclaringType == typeof(Behaviour))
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
					else if (v is Array arr && arr.Rank == 1)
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
					else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
					{
						var copy = (IList)Activator.CreateInstance(v.GetType());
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

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
