// Stand-in for the Virtual Controls Suite touch kit (VCTouchWrapper, VCButtonBase, VCButtonNgui, VCUtils): a button held by a touch calls OnHold once a frame and OnRelease when let go, its TouchWrapper following the touch.
using UnityEngine;

/// <summary>One touch: where it is, how far it moved since the last frame, and where it came down.</summary>
public class VCTouchWrapper
{
	public Vector2 position;
	public Vector2 deltaPosition;
	public Vector2 swipeOrigin;

	internal VCTouchWrapper(Vector2 origin)
	{
		position = origin;
		swipeOrigin = origin;
		Active = true;
	}

	/// <summary>False once the touch has lifted.</summary>
	public bool Active { get; internal set; }

	internal void MoveTo(Vector2 p)
	{
		deltaPosition = p - position;
		position = p;
	}
}

public abstract class VCButtonBase : MonoBehaviour
{
	public delegate void VCButtonDelegate(VCButtonBase button);

	public VCButtonDelegate OnHold;
	public VCButtonDelegate OnRelease;
	public bool releaseOnMoveOut = true;
	/// <summary>Local addition: what the button stands for.</summary>
	public object Data;

	bool mPressed;

	/// <summary>The touch holding the button (the last one after release).</summary>
	public VCTouchWrapper TouchWrapper { get; private set; }

	protected void PressBegan(Vector2 position)
	{
		TouchWrapper = new VCTouchWrapper(position);
		mPressed = true;
	}

	protected void Release()
	{
		if (!mPressed)
		{
			return;
		}
		mPressed = false;
		TouchWrapper.deltaPosition = Vector2.zero;
		TouchWrapper.Active = false;
		if (OnRelease != null) OnRelease(this);
	}

	/// <summary>Whether the touch is still over the button.</summary>
	protected abstract bool Colliding(VCTouchWrapper tw);

	void Update()
	{
		if (!mPressed)
		{
			return;
		}
		TouchWrapper.MoveTo(UICamera.lastTouchPosition);
		if (releaseOnMoveOut && !Colliding(TouchWrapper))
		{
			Release();
			return;
		}
		if (OnHold != null) OnHold(this);
	}
}

/// <summary>A button on an NGUI widget: NGUI's press and release (UICamera) hold and let go of it.</summary>
public class VCButtonNgui : VCButtonBase
{
	void OnPress(bool isPressed)
	{
		if (isPressed) PressBegan(UICamera.lastTouchPosition);
		else Release();
	}

	protected override bool Colliding(VCTouchWrapper tw)
	{
		GameObject over = UICamera.hoveredObject;
		return over != null && over.transform.IsChildOf(transform);
	}
}

public static class VCUtils
{
	/// <summary>The camera that draws the object's layer.</summary>
	public static Camera GetCamera(GameObject go)
	{
		return NGUITools.FindCameraForLayer(go.layer);
	}
}
