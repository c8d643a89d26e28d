// Stand-in for UnityEngine.Transform: parent/children tree, local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps each transform's local position, rotation and scale, its parent and its child list,
	/// and derives world values by walking up the parents. Reparenting keeps the world placement
	/// and tells Engine. The raw step only moves the transform between child lists and the scene's
	/// roots.
	/// </summary>
	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPositionField;
		internal Quaternion localRotationField = Quaternion.identity;
		internal Vector3 localScaleField = Vector3.one;

		internal Transform()
		{
		}

		public Vector3 localPosition
		{
			get { return localPositionField; }
			set { localPositionField = value; }
		}

		public Quaternion localRotation
		{
			get { return localRotationField; }
			set { localRotationField = value; }
		}

		public Vector3 localScale
		{
			get { return localScaleField; }
			set { localScaleField = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotationField.eulerAngles; }
			set { localRotationField = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return parentField == null ? localPositionField : parentField.TransformPoint(localPositionField); }
			set { localPositionField = parentField == null ? value : parentField.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentField == null ? localRotationField : parentField.rotation * localRotationField; }
			set { localRotationField = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get { return parentField == null ? localScaleField : Vector3.Scale(parentField.lossyScale, localScaleField); }
		}

		public Matrix4x4 localToWorldMatrix
		{
			get { return Matrix4x4.TRS(position, rotation, lossyScale); }
		}

		public Transform parent
		{
			get { return parentField; }
			set { SetParent(value); }
		}

		/// <summary>Reparents, keeping the world position, rotation and scale (as Unity's parent setter does).</summary>
		void SetParent(Transform newParent)
		{
			if (newParent == parentField)
			{
				return;
			}
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			SetParentRaw(newParent);
			position = pos;
			rotation = rot;
			Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
			localScaleField = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			Engine.ParentChanged(gameObject);
		}

		internal void SetParentRaw(Transform newParent)
		{
			if (parentField != null)
			{
				parentField.children.Remove(this);
			}
			else
			{
				Engine.RemoveRoot(gameObject);
			}
			parentField = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
				gameObject.inScene = newParent.gameObject.inScene;
			}
			else if (gameObject.inScene)
			{
				Engine.AddRoot(gameObject);
			}
		}

		public void DetachChildren()
		{
			foreach (Transform c in children.ToArray())
			{
				c.parent = null;
			}
		}

		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; t != null; t = t.parentField)
			{
				if (t == parent)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>Finds a child by name or path ("A/B"); under a placeholder it creates the missing children.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = t.FindChild(part);
				if (next == null)
				{
					// Unity's Find returns null for any missing child. Here only trees that are
					// not placeholders do.
					if (!t.gameObject.isPlaceholder)
					{
						return null;
					}
					var go = new GameObject(part, false);
					go.isPlaceholder = true;
					go.transform.SetParentRaw(t);
					Engine.Activate(go);
					next = go.transform;
				}
				t = next;
			}
			return t;
		}

		internal Transform FindExisting(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.FindChild(part);
				if (t == null)
				{
					return null;
				}
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			foreach (Transform c in children)
			{
				if (c.gameObject.name == name && !c.gameObject.destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			return position + rotation * Vector3.Scale(lossyScale, p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}

		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z), Space.Self);
		}

		public void Translate(float x, float y, float z, Space relativeTo)
		{
			Translate(new Vector3(x, y, z), relativeTo);
		}

		public IEnumerator GetEnumerator()
		{
			// Enumerates a copy of the child list, so children can be reparented inside a foreach,
			// which Unity's live enumeration does not allow.
			return children.ToArray().GetEnumerator();
		}

		static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}
	}
}
