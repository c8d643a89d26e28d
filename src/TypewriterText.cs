/*
 * Reveals a string on the attached UILabel at 60 visible characters a second, taking NGUI colour
 * tags whole so they are never cut mid-tag. Play starts it, Update advances it, and Skip or
 * reaching the end shows the full text, disables the component and calls onFinish.
 */
using System;
using UnityEngine;

public class TypewriterText : MonoBehaviour {
	const float charactersPerSecond = 60f;
	public Action onFinish;

	private UILabel _label;
	private string _text = string.Empty;
	private int _shown;
	private float _accumulation;

	void Awake() {
		_label = GetComponent<UILabel>();
		// Starts disabled so Update does nothing until Play supplies a text.
		enabled = false;
	}

	public void Play(string text) {
		_text = text;
		_shown = 0;
		_accumulation = 0;
		_label.text = string.Empty;
		enabled = true;
	}

	public void Skip() {
		_shown = _text.Length;
		Finish();
	}

	void Update() {
		// Fractional progress carries over: at 60 characters a second a 0.05 s frame adds 3
		// characters, a 0.01 s frame adds 0.6, and nothing is shown until the total reaches 1.
		_accumulation += Time.deltaTime * charactersPerSecond;
		while (_accumulation >= 1 && _shown < _text.Length) {
			_accumulation -= 1;
			_shown = NextCharacterEnd(_shown);
		}

		if (_shown >= _text.Length) {
			Finish();
		} else {
			_label.text = _text.Substring(0, _shown);
		}
	}

	// NGUI colour tags ([e79e00] ... [-]) come whole with the character after them
	private int NextCharacterEnd(int pos) {
		// Example: in "[e79e00]Hi" position 0 skips past the tag to 8 and returns 9, so the first
		// step shows "[e79e00]H"; a '[' with no closing ']' counts as a plain character.
		while (pos < _text.Length && _text[pos] == '[') {
			int close = _text.IndexOf(']', pos);
			if (close == -1)
				break;
			pos = close + 1;
		}
		return Mathf.Min(pos + 1, _text.Length);
	}

	private void Finish() {
		_label.text = _text;
		enabled = false;
		if (onFinish != null) {
			onFinish();
		}
	}
}
