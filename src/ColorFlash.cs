/*
 * Flashes a widget between fromColor and toColor a set number of times, then tweens from fromColor
 * to toColor over duration. After that it resets the widget to fromColor and disables itself.
 */
using UnityEngine;

public class ColorFlash : MonoBehaviour {
	public UIWidget target;
	public float flashDuration = 0.1f;
	public float duration = 1.0f;
	public int flashes = 2;
	public Color fromColor;
	public Color toColor;

	private int _flashCount;
	private bool _flashing;
	private float _accumulation;
	private bool _fading;

	private void Start () {
		Reset();
	}

	private void Reset () {
		_flashCount = 0;
		_flashing = false;
		_accumulation = 0;
		_fading = false;
		target.color = fromColor;
	}

	private void Update () {
		if (_flashCount < flashes) {
			_accumulation += Time.deltaTime;
			// The loop catches up on long frames: with flashDuration 0.1, a 0.25 s frame toggles
			// twice and carries 0.05 s.
			while (_accumulation >= flashDuration) {
				_accumulation -= flashDuration;
				if (_flashing) {
					target.color = fromColor;
					// A flash counts only on its return to fromColor, so the default 2 flashes
					// take four toggles, 0.4 s.
					++_flashCount;
				} else {
					target.color = toColor;
				}
				_flashing = !_flashing;
			}
		} else {
			if (!_fading) {
				_fading = true;
				var tween = UITweener.Begin<TweenColor>(target.gameObject, duration);
				tween.from = fromColor;
				tween.to = toColor;
			}

			// Leftover time from the flashing phase carries into the fade timer.
			_accumulation += Time.deltaTime;
			if (_accumulation > duration) {
				Reset();
				enabled = false;
			}
		}
	}
}
