// Stand-in for NGUI 2.x UICamera: the current UI camera, the selected/hovered objects, and the host's way in: it delivers taps, typing and drags to objects as NGUI's camera does.
using System.Collections;
using UnityEngine;

/// <summary>
/// Put it on the UI camera's object (it then becomes currentCamera) or set currentCamera. The host, having found the object under
/// the touch, calls Click, Type, or Press / Move / Release (one frame between the steps of a drag, see Drag).
/// </summary>
public class UICamera : MonoBehaviour
{
	public static Camera currentCamera;
	/// <summary>Screen position of the current (or last) touch.</summary>
	public static Vector2 lastTouchPosition = Vector2.zero;
	/// <summary>The object under the touch, as the host last reported it (Move).</summary>
	public static GameObject hoveredObject;

	static GameObject mSel;
	static GameObject mPressed;
	static bool mDragged;

	/// <summary>Whether a touch is down (from Press to Release).</summary>
	public static bool isTouching { get; private set; }

	void Awake()
	{
		currentCamera = GetComponent<Camera>();
	}

	/// <summary>The arrow keys go to the selected object as OnKey.</summary>
	void Update()
	{
		foreach (KeyCode key in new[] { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.RightArrow, KeyCode.LeftArrow })
		{
			if (Input.GetKeyDown(key)) Notify(mSel, "OnKey", key);
		}
	}

	/// <summary>The object with the keyboard focus; changing it sends OnSelect(false) to the old one and OnSelect(true) to the new one.</summary>
	public static GameObject selectedObject
	{
		get { return mSel; }
		set
		{
			if (mSel == value)
			{
				return;
			}
			GameObject old = mSel;
			mSel = value;
			Notify(old, "OnSelect", false);
			Notify(mSel, "OnSelect", true);
		}
	}

	/// <summary>Sends the message to an active object, as NGUI does (no receiver needed).</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy)
		{
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>A tap on go at its screen position: OnPress(true), OnPress(false), then OnClick (UIEventListener.onClick and every OnClick method on it).</summary>
	public static void Click(GameObject go, Vector2 screenPos)
	{
		Press(go, screenPos);
		Release(go);
	}

	/// <summary>A tap at the centre of go (ScreenPosition).</summary>
	public static void Click(GameObject go)
	{
		Click(go, ScreenPosition(go));
	}

	/// <summary>Taps the input field at go (selecting it), types text through its validator and submits it (onSubmit), which ends the editing.</summary>
	public static void Type(GameObject go, string text)
	{
		UIInput input = go.GetComponent<UIInput>();
		Click(go);
		input.text = "";
		input.Append(text + "\n");
	}

	/// <summary>A touch comes down on go: it becomes the hovered object, gets the selection and OnPress(true).</summary>
	public static void Press(GameObject go, Vector2 screenPos)
	{
		lastTouchPosition = screenPos;
		isTouching = true;
		mPressed = go;
		mDragged = false;
		SetHover(go);
		selectedObject = go;
		Notify(go, "OnPress", true);
	}

	/// <summary>The touch moves to screenPos, over the object `over`: the pressed object gets OnDrag(delta); a change of hovered object sends OnHover(false) and OnHover(true).</summary>
	public static void Move(Vector2 screenPos, GameObject over)
	{
		Vector2 delta = screenPos - lastTouchPosition;
		lastTouchPosition = screenPos;
		if (mPressed != null && delta != Vector2.zero)
		{
			mDragged = true;
			Notify(mPressed, "OnDrag", delta);
		}
		SetHover(over);
	}

	static void SetHover(GameObject over)
	{
		if (over != hoveredObject)
		{
			Notify(hoveredObject, "OnHover", false);
			hoveredObject = over;
			Notify(hoveredObject, "OnHover", true);
		}
	}

	/// <summary>The touch lifts over `over`: after a drag, over gets OnDrop(pressed object); the pressed object gets OnPress(false); without a drag (or back on it), OnClick.</summary>
	public static void Release(GameObject over)
	{
		GameObject pressed = mPressed;
		if (mDragged && over != null && over != pressed)
		{
			Notify(over, "OnDrop", pressed);
		}
		mPressed = null;
		isTouching = false;
		Notify(pressed, "OnPress", false);
		if (!mDragged || over == pressed)
		{
			Notify(pressed, "OnClick", null);
		}
		mDragged = false;
	}

	/// <summary>
	/// A drag from `from` to `to` in `steps` moves; run one frame after each yield (the touch-controls kit reads the touch once a frame).
	/// Press at fromPos; a first move of 20 px (as a real touch, the game begins a drag at 10 px before a swipe at 100 px); steps moves along
	/// the line to toPos (still over `from` until the last, which is over `to`); release over `to`.
	/// </summary>
	public static IEnumerable Drag(GameObject from, GameObject to, Vector2 fromPos, Vector2 toPos, int steps)
	{
		Press(from, fromPos);
		yield return null;
		Move(fromPos + (toPos - fromPos).normalized * 20f, hoveredObject);
		yield return null;
		for (int i = 1; i <= steps; i++)
		{
			Move(fromPos + (toPos - fromPos) * ((float)i / steps), i == steps ? to : hoveredObject);
			yield return null;
		}
		Release(to);
		yield return null;
	}

	/// <summary>The screen position of the centre of the object's widgets (or of the object), through the UI camera.</summary>
	public static Vector2 ScreenPosition(GameObject go)
	{
		Bounds b = NGUIMath.CalculateAbsoluteWidgetBounds(go.transform);
		Camera cam = currentCamera != null ? currentCamera : NGUITools.FindCameraForLayer(go.layer);
		Vector3 p = cam != null ? cam.WorldToScreenPoint(b.center) : b.center;
		return new Vector2(p.x, p.y);
	}
}
