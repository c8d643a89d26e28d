/*
 * Pooled floating label. The constructor creates the prefab hidden and links its Float component
 * back, so OnFloatFinished returns the label to the pool. Go shows text at a jittered,
 * horizontally clamped position, plays the intro animation and marks the label in use. Set
 * configures how long and how fast it floats. Release detaches, hides and frees it.
 */
using UnityEngine;

namespace Talbedex
{
	public class FloatingText : IPoolable
	{
		public GameObject go;
		Float _float;
		UILabel _label;
		bool _inUse;
		const string kAnimationName = "TutorialTextIn";
		
		public FloatingText()
		{
			go = Utils.InstantiateGameObject("Prefabs/Game/FloatingText", CharacterBase.FloatingTextContainer);
			_label = go.transform.Find("Label").GetComponent<UILabel>();
			_float = go.GetComponent<Float>();
			_float.floatingText = this;
			NGUITools.SetActive(go, false);
		}
		
		public void OnFloatFinished()
		{
			Release();
		}

		public float Alpha
		{
			get { return _label.alpha; }
			set { _label.alpha = value; }
		}
		
		public void Go(string text, Vector3 pos, float randomX, float randomY)
		{
			// The default size is picked uniformly from 20 to 32 and then rounded by the full
			// overload.
			Go(text, pos, randomX, randomY, Random.Range( 20f, 32f ));
		}
		
		public void Go(string text, Vector3 pos, float randomX, float randomY, float scale)
		{
			go.transform.localScale = Vector3.zero;
			go.transform.parent = CharacterBase.FloatingTextContainer;
			
			scale = Mathf.Round(scale);
			
			_label.transform.localScale = new Vector3(scale, scale, 1f);
			
			_float.floatEnabled = true;
			NGUITools.SetActive(go, true);
			_label.text = text;
			
			// The jitter is uniform in minus half to plus half the range; randomX 40 gives -20 to
			// 20.
			pos.x += Random.Range(0f, randomX) - randomX * 0.5f;
			pos.y += Random.Range(0f, randomY) - randomY * 0.5f;
			
			var bounds = NGUIMath.CalculateAbsoluteWidgetBounds(go.transform);
			var maxCorner  = go.transform.InverseTransformPoint(bounds.max);
			// This keeps the label within 45% of the screen width from the container origin. With
			// width 1000 the limit is 450. pos.x 430 with a right edge at 40 gives x = 20, so
			// pos.x becomes 410.
			var x = pos.x + maxCorner.x - Screen.width * 0.45f;
			
			if (x > 0f)
			{
				pos.x -= x;
			}
			else
			{
				var minCorner  = go.transform.InverseTransformPoint(bounds.min);
				// The left side is checked the same way, only when the right edge did not
				// overflow.
				x  = pos.x + minCorner.x + Screen.width * 0.45f;
				
				if (x < 0f)
				{
					pos.x -= x;
				}
			}
			
			pos.z = -10f;
			go.transform.localPosition = pos;
			
			ActiveAnimation.Play( go.animation, kAnimationName, AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable ) ;
			
			// In use until Release, which flips Available back for the pool.
			_inUse = true;
		}
		
		public void Set(float duration, Vector3 distancePerSecond)
		{
			_float.duration = duration;
			_float.distancePerSecond = distancePerSecond;
		}
		
		public void Release()
		{
			_inUse = false;
			go.transform.parent = null;
			NGUITools.SetActive(go, false);
			// Stopping the float prevents a hidden, released label from moving further.
			_float.floatEnabled = false;
		}

		public bool Available
		{
			get { return !_inUse; }
		}
		
	}
}
