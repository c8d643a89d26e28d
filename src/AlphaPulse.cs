/*
 * Makes the sprite on the same GameObject pulse its alpha between minAlpha and maxAlpha at
 * ratePerSecond. The pulse reverses direction each time a bound is reached or passed. Set changes
 * all three values at once.
 */
using UnityEngine;

public class AlphaPulse : MonoBehaviour 
{
	private UISlicedSprite _target;
	public float minAlpha = 0;
	public float maxAlpha = 1;
	public float ratePerSecond = 1;

	private bool _adding = true;

	private void Awake()
	{
		_target = gameObject.GetComponent<UISlicedSprite>();
	}

	public void Set(float rate, float min, float max)
	{
		minAlpha = min;
		maxAlpha = max;
		ratePerSecond = rate;
	}

	private void Update()
	{
		if (_adding) {
			_target.alpha += ratePerSecond * Time.deltaTime;
		} else {
			_target.alpha -= ratePerSecond * Time.deltaTime;
		}

		// Overshoot is clamped before turning around: with max 1, alpha 0.98 and a step of 0.05
		// gives 1.03, which is set back to 1, and the next frame subtracts.
		if (_target.alpha >= maxAlpha) {
			_target.alpha = maxAlpha;
			_adding = false;
		} else if (_target.alpha <= minAlpha) {
			_target.alpha = minAlpha;
			_adding = true;
		}
	}
}
