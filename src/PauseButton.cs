/*
 * Forwards clicks to the top bar menu and sets the child Label to "Pause" while the game clock
 * runs, or "Play" otherwise.
 */
using UnityEngine;
using Talbedex;

// The scene's pause button (FizMain.pauseButton).
public class PauseButton : MonoBehaviour {
	private UILabel _label;

	void Awake() {
		_label = transform.Find("Label").GetComponent<UILabel>();
	}

	void OnClick() {
		TopBarMenu.Instance.PauseButtonClicked(gameObject);
	}

	public bool Visible {
		set { NGUITools.SetActive(gameObject, value); }
	}

	public void UpdateLabel() {
		_label.text = FizMain.Instance.GameClockEnabled ? "Pause" : "Play";
	}
}
