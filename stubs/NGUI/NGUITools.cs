// Stand-in for NGUI 2.x NGUITools and NGUIMath, with this game's local edits (AddWidgetColliderFiltered): activation, colours, colliders and widget bounds.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	/// <summary>Activates or deactivates the object; activating an object whose children are all inactive activates them too (old nested-active logic).</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go)
		{
			if (state) Activate(go.transform);
			else go.SetActive(false);
		}
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		foreach (Transform child in t)
		{
			if (child.gameObject.activeSelf) return;
		}
		foreach (Transform child in t)
		{
			Activate(child);
		}
	}

	/// <summary>"rrggbb" (from offset) to an opaque colour.</summary>
	public static Color ParseColor(string text, int offset = 0)
	{
		int r = (HexToDecimal(text[offset]) << 4) | HexToDecimal(text[offset + 1]);
		int g = (HexToDecimal(text[offset + 2]) << 4) | HexToDecimal(text[offset + 3]);
		int b = (HexToDecimal(text[offset + 4]) << 4) | HexToDecimal(text[offset + 5]);
		float f = 1f / 255f;
		return new Color(f * r, f * g, f * b);
	}

	static int HexToDecimal(char ch)
	{
		if (ch >= '0' && ch <= '9') return ch - '0';
		if (ch >= 'a' && ch <= 'f') return ch - 'a' + 10;
		if (ch >= 'A' && ch <= 'F') return ch - 'A' + 10;
		return 0xF;
	}

	/// <summary>Adds (or refits) a box collider around the object's widgets.</summary>
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		return AddWidgetColliderFiltered(go, null);
	}

	/// <summary>Local edit: as AddWidgetCollider, leaving out widgets on objects tagged tagToSkip.</summary>
	public static BoxCollider AddWidgetColliderFiltered(GameObject go, string tagToSkip)
	{
		if (go == null)
		{
			return null;
		}
		Collider col = go.GetComponent<Collider>();
		BoxCollider box = col as BoxCollider;
		if (box == null)
		{
			if (col != null) Object.Destroy(col);
			box = go.AddComponent<BoxCollider>();
		}
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform, go.transform, tagToSkip);
		box.isTrigger = true;
		box.center = b.center;
		box.size = new Vector3(b.size.x, b.size.y, 0f);
		return box;
	}

	/// <summary>The component on the object or its nearest parent that has one (none is created).</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			T[] found = t.gameObject.GetComponents<T>();
			if (found.Length > 0) return found[0];
		}
		return null;
	}

	/// <summary>The first active camera that draws the layer.</summary>
	internal static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		foreach (GameObject root in Engine.RootObjects)
		{
			foreach (Camera cam in root.GetComponentsInChildren<Camera>())
			{
				if (cam.enabled && (cam.cullingMask & mask) != 0) return cam;
			}
		}
		return null;
	}

	/// <summary>The active children, in order or sorted by name (UITable/UIGrid).</summary>
	internal static List<Transform> ActiveChildren(Transform t, bool sorted)
	{
		var list = new List<Transform>();
		foreach (Transform child in t)
		{
			if (child.gameObject.activeSelf) list.Add(child);
		}
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return list;
	}
}

public static class NGUIMath
{
	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		return CalculateRelativeWidgetBounds(trans, trans, null);
	}

	/// <summary>Bounds of the active widgets under child, in root's local space.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		return CalculateRelativeWidgetBounds(root, child, null);
	}

	internal static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child, string tagToSkip)
	{
		return WidgetBounds(child, tagToSkip, root, Vector3.zero);
	}

	/// <summary>Bounds of the active widgets under trans, in world space.</summary>
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		return WidgetBounds(trans, null, null, trans.position);
	}

	static Bounds WidgetBounds(Transform child, string tagToSkip, Transform root, Vector3 empty)
	{
		bool any = false;
		var b = new Bounds(empty, Vector3.zero);
		foreach (UIWidget w in child.GetComponentsInChildren<UIWidget>())
		{
			if (!string.IsNullOrEmpty(tagToSkip) && w.tag == tagToSkip)
			{
				continue;
			}
			Vector2 size = w.relativeSize;
			Vector2 offset = w.pivotOffset;
			float x = (offset.x + 0.5f) * size.x;
			float y = (offset.y - 0.5f) * size.y;
			size *= 0.5f;
			for (int i = 0; i < 4; i++)
			{
				var v = new Vector3(i < 2 ? x - size.x : x + size.x, i % 2 == 0 ? y - size.y : y + size.y, 0f);
				v = w.cachedTransform.TransformPoint(v);
				if (root != null) v = root.InverseTransformPoint(v);
				if (any)
				{
					b.Encapsulate(v);
				}
				else
				{
					b = new Bounds(v, Vector3.zero);
					any = true;
				}
			}
		}
		return b;
	}
}
