/*
 * Tutorial spotlight. Four blocker sprites surround a target while a pulsing sliced sprite
 * outlines it. Highlight measures the target, places and sizes the blockers and outline, and turns
 * on blocker colliders to swallow clicks when asked. With tracking on, TrackTarget is subscribed
 * to FizMain.onUpdate and re-runs Highlight with the stored arguments every frame, so the hole
 * follows a moving target. Clicking a blocker briefly changes the pulse. Hide unsubscribes and
 * forgets the target.
 */
#pragma warning disable 0649

using UnityEngine;
using MetaFiz;
using Talbedex;

public class Spotlight
{
	public GameObject PrefabGo { get; private set; }

	UISprite _left;
	UISprite _right;
	UISprite _bottom;
	UISprite _top;
	UISlicedSprite _spotlight;
	AlphaPulse _spotlightAlphaPulse;

	Camera _camera;
	GameObject _target;
	bool _blockingInput;
	bool _tracking;

	public Spotlight()
	{
		PrefabGo = Utils.InstantiateGameObject("Prefabs/Components/Spotlight", TutorialManager.TutorialContainer);

		_left = PrefabGo.transform.Find("leftSide").GetComponent<UISprite>();
		_right = PrefabGo.transform.Find("rightSide").GetComponent<UISprite>();
		_bottom = PrefabGo.transform.Find("bottomSide").GetComponent<UISprite>();
		_top = PrefabGo.transform.Find("topSide").GetComponent<UISprite>();
		_spotlight = PrefabGo.transform.Find("spotlight").GetComponent<UISlicedSprite>();
		_spotlightAlphaPulse = _spotlight.gameObject.GetComponent<AlphaPulse>();

		NGUITools.AddWidgetCollider(_left.gameObject);
		NGUITools.AddWidgetCollider(_right.gameObject);
		NGUITools.AddWidgetCollider(_top.gameObject);
		NGUITools.AddWidgetCollider(_bottom.gameObject);

		// Blockers start fully transparent; with colliders enabled they still catch clicks while
		// unseen.
		SetColor(Color.clear);

		UIEventListener.Get(_left.gameObject).onClick += BlockerClicked;
		UIEventListener.Get(_right.gameObject).onClick += BlockerClicked;
		UIEventListener.Get(_bottom.gameObject).onClick += BlockerClicked;
		UIEventListener.Get(_top.gameObject).onClick += BlockerClicked;

		ResetAlphaPulse();

		Visible = false;
	}

	public static Spotlight Instance
	{
		get { return Singleton<Spotlight>.Instance; }
	}

	public void SetSpotlightInvisible()
	{
		_spotlightAlphaPulse.enabled = false;
		_spotlight.alpha = 0f;
	}

	void ResetAlphaPulse()
	{
		_spotlightAlphaPulse.Set(0.6f, 0.1f, 0.6f);
	}

	void BlockerClicked(GameObject go)
	{
		// A different pulse setting is applied at once; ResetAlphaPulse restores the default 0.6
		// seconds later via Utils.CallLater.
		_spotlightAlphaPulse.Set(4f, 0.1f, 0.8f);
		Utils.CallLater(ResetAlphaPulse, 0.6f);
	}
	
	/// <summary>
	/// Covers the view with the left blocker alone: it is moved to world origin, scaled 5000 by
	/// 5000 and shifted 2500 locally. The result has no hole, and clicks are blocked only if
	/// blockInput is set.
	/// </summary>
	public void Show(bool blockInput)
	{
		Visible = false;
		_left.transform.position = Vector3.zero;
	
		PrefabGo.SetActive(true);
		_left.gameObject.SetActive(true); 
		_left.collider.enabled = blockInput;
		_left.transform.localScale = new Vector3(5000, 5000, 1);
		_left.transform.SetLocalPositionX(2500);
		_left.transform.SetLocalPositionZ(0f);
	}

	public void Highlight(GameObject target, bool blockInput, bool track = true)
	{
		_spotlightAlphaPulse.enabled = true;

		if(_camera == null)
			_camera = VCUtils.GetCamera(target);

		// Bounds start from the target's widgets and grow to include its BoxCollider, so the hole
		// also covers the clickable area.
		var targetBounds = NGUIMath.CalculateAbsoluteWidgetBounds(target.transform);
		var otherCollider = target.GetComponent<BoxCollider>();

		if(otherCollider != null)
			targetBounds.Encapsulate(otherCollider.bounds);

		// Left and bottom blockers are placed at the lower corner, right and top at the upper
		// corner.
		_left.transform.position = targetBounds.min;
		_right.transform.position = targetBounds.max;
		_top.transform.position = targetBounds.max;
		_bottom.transform.position = targetBounds.min;

		// Corners are taken in the target's local space, so widths are in its units. For example,
		// local x from -50 to 50 gives top and bottom width 100. It also gives a spotlight width
		// of 106 with the 3-unit buffer.
		var maxCorner  = target.transform.InverseTransformPoint(targetBounds.max);
		var minCorner  = target.transform.InverseTransformPoint(targetBounds.min);

		_bottom.transform.SetLocalScaleX(maxCorner.x - minCorner.x);
		_top.transform.SetLocalScaleX(maxCorner.x - minCorner.x);
		
		// Side blockers are made far larger than the screen so they reach past its edges from any
		// target position.
		_left.transform.localScale = new Vector3(Screen.width * 2, Screen.height * 4, 1);
		_right.transform.localScale = _left.transform.localScale;

		var spotlightBuffer = 3f;

		_spotlight.transform.position = targetBounds.min;
		_spotlight.transform.localScale = new Vector3(
			maxCorner.x - minCorner.x + spotlightBuffer + spotlightBuffer, 
			maxCorner.y - minCorner.y + spotlightBuffer + spotlightBuffer, 
			1);

		// The spotlight was placed at the lower corner. Moving it back by the buffer puts a 3-unit
		// margin on every side of the target.
		var localPosition = _spotlight.transform.localPosition;
		localPosition.x -= spotlightBuffer;
		localPosition.y -= spotlightBuffer;
		localPosition.z = 0;
		_spotlight.transform.localPosition = localPosition;
		
		_top.transform.SetLocalPositionZ(0);
		_bottom.transform.SetLocalPositionZ(0);
		_left.transform.SetLocalPositionZ(0);
		_right.transform.SetLocalPositionZ(0);
		
		Visible = true;

		if(blockInput)
		{
			NGUITools.AddWidgetCollider(_left.gameObject);
			NGUITools.AddWidgetCollider(_right.gameObject);
			NGUITools.AddWidgetCollider(_top.gameObject);
			NGUITools.AddWidgetCollider(_bottom.gameObject);
		}

		// All four colliders follow blockInput, so a later non-blocking highlight re-enables
		// clicks.
		_left.collider.enabled = _bottom.collider.enabled = _top.collider.enabled = _right.collider.enabled = 
			blockInput;

		_target = target;
		_blockingInput = blockInput;

		// _tracking prevents a second subscription. A call with track false removes an existing
		// one.
		if (track && !_tracking)
		{
			FizMain.Instance.onUpdate += TrackTarget;
			_tracking = true;
		}
		else if (!track && _tracking)
		{
			FizMain.Instance.onUpdate -= TrackTarget;
			_tracking = false;
		}
	}

	public void SetSpotlightScale(Vector2 vec)
	{
		_spotlight.transform.SetLocalScaleX(vec.x);
		_spotlight.transform.SetLocalScaleY(vec.y);
	}
	
	void TrackTarget()
	{
		// _tracking is true whenever this runs, so each re-run keeps the subscription.
		Highlight(_target, _blockingInput, _tracking);
	}

	public void Hide()
	{
		Visible = false;
		FizMain.Instance.onUpdate -= TrackTarget;
		_target = null;
		_tracking = false;
	}

	public void SetColor(Color color)
	{
		_left.color = _top.color = _bottom.color = _right.color = color;
	}

	/// <summary>
	/// Write-only; it toggles the whole prefab, including the spotlight and all blockers.
	/// </summary>
	bool Visible { set { NGUITools.SetActive(PrefabGo, value); } }
}
