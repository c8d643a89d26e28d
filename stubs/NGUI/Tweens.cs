// Stand-in for NGUI 2.x tweens (UITweener, TweenColor), ActiveAnimation and AnimationOrTween, with this game's parameterless onFinished: they jump to their end state and call their finished callbacks.
using System;
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay,
	}

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}

/// <summary>A tween runs while enabled: on its next frame it reaches its end (to, or from when played in reverse), disables itself and calls onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	/// <summary>Local edit: a parameterless callback.</summary>
	public Action onFinished;

	bool mForward = true;

	void Update()
	{
		OnUpdate(mForward ? 1f : 0f);
		enabled = false;
		if (onFinished != null) onFinished();
	}

	protected abstract void OnUpdate(float factor);

	public void Play(bool forward)
	{
		mForward = forward;
		enabled = true;
	}

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mForward = true;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}
}

/// <summary>Tweens the colour of the widget on its object.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	public Color color
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			return w != null ? w.color : Color.white;
		}
		set
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) w.color = value;
		}
	}

	protected override void OnUpdate(float factor)
	{
		color = Color.Lerp(from, to, factor);
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
		comp.from = comp.color;
		comp.to = color;
		return comp;
	}
}

/// <summary>Plays a clip of an Animation; the clip ends at once, then the object is enabled/disabled as asked.</summary>
public class ActiveAnimation : MonoBehaviour
{
	public static ActiveAnimation Play(Animation anim, string clipName, AnimationOrTween.Direction playDirection)
	{
		return Play(anim, clipName, playDirection, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
	}

	public static ActiveAnimation Play(Animation anim, string clipName, AnimationOrTween.Direction playDirection,
		AnimationOrTween.EnableCondition enableBeforePlay, AnimationOrTween.DisableCondition disableCondition)
	{
		if (!anim.gameObject.activeInHierarchy)
		{
			if (enableBeforePlay != AnimationOrTween.EnableCondition.EnableThenPlay)
			{
				return null;
			}
			NGUITools.SetActive(anim.gameObject, true);
		}
		ActiveAnimation aa = anim.GetComponent<ActiveAnimation>();
		if (aa == null) aa = anim.gameObject.AddComponent<ActiveAnimation>();
		int dir = playDirection == AnimationOrTween.Direction.Reverse ? -1 : 1;
		AnimationState state = anim[clipName];
		if (state != null)
		{
			state.speed = Mathf.Abs(state.speed) * dir;
		}
		anim.Play(clipName);
		if ((int)disableCondition == dir)
		{
			NGUITools.SetActive(anim.gameObject, false);
		}
		return aa;
	}
}
