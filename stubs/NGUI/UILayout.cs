// Stand-in for NGUI 2.x layout (UITable, UIGrid, UIPanel, UIDraggablePanel, UIDragPanelContents, UIAnchor, UIRoot), with this game's local edits: simple real layout from widget sizes.
using UnityEngine;

/// <summary>What UITable and UIGrid share: each lays out its children on Start and on the LateUpdate after repositionNow is set.</summary>
public abstract class UIRepositioned : MonoBehaviour
{
	public bool sorted;
	public bool repositionNow;

	void Start()
	{
		Reposition();
	}

	void LateUpdate()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public abstract void Reposition();
}

public class UITable : UIRepositioned
{
	public Vector2 padding = Vector2.zero;
	/// <summary>Local edit: widgets on objects with this tag are left out of the children's sizes.</summary>
	public string tagToSkip;

	/// <summary>Stacks the active children downwards (sorted by name when sorted), each padded.</summary>
	public override void Reposition()
	{
		float y = 0f;
		foreach (Transform t in NGUITools.ActiveChildren(transform, sorted))
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, t, tagToSkip);
			b.SetMinMax(Vector3.Scale(b.min, t.localScale), Vector3.Scale(b.max, t.localScale));
			Vector3 pos = t.localPosition;
			pos.x = padding.x - b.min.x;
			pos.y = -y - padding.y - b.max.y;
			t.localPosition = pos;
			y += b.size.y + padding.y * 2f;
		}
	}
}

public class UIGrid : UIRepositioned
{
	public float cellWidth = 200f;

	/// <summary>Places the active children in a row of cells, left to right (sorted by name when sorted).</summary>
	public override void Reposition()
	{
		int x = 0;
		foreach (Transform t in NGUITools.ActiveChildren(transform, sorted))
		{
			t.localPosition = new Vector3(cellWidth * x++, 0f, t.localPosition.z);
		}
	}
}

public class UIPanel : MonoBehaviour
{
	Vector4 mClipRange = Vector4.zero;

	/// <summary>The clipping window: centre x, y and size z, w, in the panel's local space.</summary>
	public Vector4 clipRange
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}
}

/// <summary>A scroll view: scrolling moves the panel's transform and shifts its clip range back, so the window stays put and the contents move.</summary>
public class UIDraggablePanel : MonoBehaviour
{
	/// <summary>Local edit: the panel being scrolled.</summary>
	public UIPanel Panel
	{
		get { return GetComponent<UIPanel>(); }
	}

	/// <summary>Scrolls back to the top-left.</summary>
	public void ResetPosition()
	{
		SetDragAmount(0f, 0f, false);
	}

	/// <summary>Local edit of ResetPosition.</summary>
	public void ResetPositionAlt()
	{
		ResetPosition();
	}

	/// <summary>Local edit of SetDragAmount.</summary>
	public void SetDragAmountAlt(float x, float y, bool updateScrollbars)
	{
		SetDragAmount(x, y, updateScrollbars);
	}

	/// <summary>Scrolls to a fraction of the contents (0,0 = top-left, 1,1 = bottom-right).</summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel panel = Panel;
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
		if (b.min.x == b.max.x || b.min.y == b.max.y)
		{
			return;
		}
		Vector4 cr = panel.clipRange;
		float hx = cr.z * 0.5f;
		float hy = cr.w * 0.5f;
		float ox = Mathf.Lerp(b.min.x + hx, b.max.x - hx, x);
		float oy = Mathf.Lerp(b.max.y - hy, b.min.y + hy, y);
		MoveRelative(new Vector3(cr.x - ox, cr.y - oy, 0f));
	}

	/// <summary>Local edit: scrolls the least needed to show the item, whose height below its top is given.</summary>
	public void ScrollToItemY(GameObject item, float height)
	{
		UIPanel panel = Panel;
		Vector4 cr = panel.clipRange;
		float top = transform.InverseTransformPoint(item.transform.position).y;
		float bottom = top - height;
		float windowTop = cr.y + cr.w * 0.5f;
		float windowBottom = cr.y - cr.w * 0.5f;
		if (top > windowTop)
		{
			MoveRelative(new Vector3(0f, windowTop - top, 0f));
		}
		else if (bottom < windowBottom)
		{
			MoveRelative(new Vector3(0f, Mathf.Min(windowBottom - bottom, windowTop - top), 0f));
		}
	}

	void MoveRelative(Vector3 offset)
	{
		transform.localPosition += offset;
		UIPanel panel = Panel;
		Vector4 cr = panel.clipRange;
		cr.x -= offset.x;
		cr.y -= offset.y;
		panel.clipRange = cr;
	}
}

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}

/// <summary>Keeps its object at a side of the screen (plus an offset in screen fractions), through the UI camera.</summary>
public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}

	public Side side = Side.Center;
	public Vector2 relativeOffset = Vector2.zero;

	Camera mCam;

	void Update()
	{
		ForceUpdate();
	}

	/// <summary>Local edit: places the object now.</summary>
	public void ForceUpdate()
	{
		if (mCam == null) mCam = NGUITools.FindCameraForLayer(gameObject.layer);
		Camera cam = mCam;
		if (cam == null)
		{
			return;
		}
		float w = Screen.width;
		float h = Screen.height;
		Vector3 v = new Vector3(w * 0.5f, h * 0.5f, 0f);
		if (side == Side.Right || side == Side.TopRight || side == Side.BottomRight) v.x = w;
		else if (side == Side.Left || side == Side.TopLeft || side == Side.BottomLeft) v.x = 0f;
		if (side == Side.Top || side == Side.TopRight || side == Side.TopLeft) v.y = h;
		else if (side == Side.Bottom || side == Side.BottomRight || side == Side.BottomLeft) v.y = 0f;
		v.x = Mathf.Round(v.x + relativeOffset.x * w);
		v.y = Mathf.Round(v.y + relativeOffset.y * h);
		v.z = cam.WorldToScreenPoint(transform.position).z;
		transform.position = cam.ScreenToWorldPoint(v);
	}
}

/// <summary>Scales the UI so that manualHeight pixels fill the screen's height (the UI camera spans two world units).</summary>
public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	void Update()
	{
		if (manualHeight > 0)
		{
			float size = 2f / manualHeight;
			transform.localScale = new Vector3(size, size, size);
		}
	}
}
