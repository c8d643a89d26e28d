/*
 * Shows one challenge pop-up at a time from a prefab built once as a singleton. A Show that
 * arrives while an alert is visible, or while alerts are disabled, is stored as a closure in
 * _queue. Hide, a click on the wrapper or re-enabling then starts the next one through
 * ProcessQueue. When the queue is empty, the actions gathered in _onQueueEmpty run once and are
 * cleared. Each alert hides itself after its show time unless a newer alert has changed the name
 * label.
 */
using MetaFiz;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Talbedex;

public class ChallengeAlert {
	const string kShrinkAnimationName = "ScaleToZero";
	const float kShrinkAnimationDuration = 0.2f;
	const string kAnimationName = "ChallengeAlertIn";
	const float kAnimationDuration = 0.25f;
	private GameObject _iconWrapper;
	public GameObject _wrapper;
	private UILabel _nameLabel;
	private UILabel _descriptionLabel;
	private UISprite _icon;
	private Action _onQueueEmpty;
	public GameObject PrefabGo { get; private set; }
	private GameObject _x;
	private bool _enabled;
	private List<Action> _queue = new List<Action>();
	public static ChallengeAlert Instance {
		get { return(Singleton<ChallengeAlert>.Instance); }
	}

	/// <summary>
	/// The constructor is private, so the object comes only from Singleton, which allows non-public
	/// constructors. The prefab is deactivated at the end so nothing appears before the first Show.
	/// </summary>
	private ChallengeAlert () {
		PrefabGo = Utils.InstantiateGameObject("Prefabs/Menus/ChallengeAlert");
		PrefabGo.transform.SetLocalPositionZ(-300);
		_wrapper = PrefabGo.transform.Find("Wrapper").gameObject;
		_nameLabel = _wrapper.transform.Find("NameLabel").GetComponent<UILabel>();
		_descriptionLabel = _wrapper.transform.Find("DescriptionLabel").GetComponent<UILabel>();
		_iconWrapper = _wrapper.transform.Find("IconWrapper").gameObject;
		_icon = _iconWrapper.transform.Find("icon").GetComponent<UISprite>();
		UIEventListener.Get(_wrapper).onClick += OnXClicked;
		Enabled = true;
		NGUITools.SetActive(PrefabGo, false);
	}

	/// <summary>
	/// Emptiness is judged by _queue alone, so with one alert showing and none waiting, the action
	/// runs at once rather than after that alert.
	/// </summary>
	public void AddOnQueueEmpty (Action act) {
		if (act == null) return;
		if (!_queue.Any()) {
			// Queue is already empty
			act.Invoke();
			return;
		}

		_onQueueEmpty += act;
	}

	public bool Visible { get; private set; }
	public bool Enabled {
		get { return(_enabled); }
		set {
			_enabled = value;
			if (_enabled)
				ProcessQueue();
		}
	}

	/// <summary>
	/// Visible is cleared so a queued Show passes its guard. If nothing was queued, Visible is set
	/// true again only so that Hide's guard lets the alert animate out.
	/// </summary>
	private void OnXClicked (GameObject go) {
		Visible = false;
		if (!ProcessQueue()) {
			Visible = true;
			Hide();
		}
	}

	public void Show (MetaChallenge challenge, Action onFinish = null) {
		NGUITools.SetActive(PrefabGo, true);
		if (Visible || !Enabled) {
			// The closure calls Show again later, so it goes through the same Visible and Enabled
			// checks when dequeued.
			_queue.Add(() => Show(challenge, onFinish));
			return;
		}

		_iconWrapper.transform.localScale = Vector3.zero;
		Visible = true;
		_onQueueEmpty += onFinish;

		ActiveAnimation.Play(_wrapper.animation, kAnimationName, AnimationOrTween.Direction.Forward, 
									AnimationOrTween.EnableCondition.EnableThenPlay, 
									AnimationOrTween.DisableCondition.DoNotDisable);
		Audio.Instance.PlaySfx("woosh_2", 1, 0.1f, false, OptionsManager.Instance.sfxVolume * 0.8f);

		var showTime = kAnimationDuration;

		// Secret challenges never reveal their name. Locked ones get a "Challenge:" prefix.
		if (challenge.Locked) {
			_nameLabel.text = challenge.secret ? "Secret Challenge" : string.Format("Challenge: {0}", challenge.Name);
		} else {
			_nameLabel.text = challenge.secret ? "Secret Challenge" : challenge.Name;
		}
		_descriptionLabel.text = string.Format("{0} {1}", challenge.recommended ? "[e79e00]Recommended:[-]" : "[e79e00]Completed:[-]", challenge.GetDescription());
		Utils.ShrinkLabelToFit(_nameLabel, 1);
		Utils.ShrinkLabelToFit(_descriptionLabel, 2);

		if (challenge.category == EChallengeCategory.Ultimate) {
			_icon.spriteName = "trophy";
		} else if (challenge.category == EChallengeCategory.Progression) {
			_icon.spriteName = "recipe";
		} else {
			_icon.spriteName = "brew";
		}
		_icon.ScaleAbsolute(2);
		_iconWrapper.transform.localScale = Vector3.one;

		// Show time: unlocked is 0.25 + 2 = 2.25 s with the check icon swapped in at 0.5 s; locked
		// and recommended is 3.75 s; locked and not recommended is 0.25 s.
		if (challenge.Locked && challenge.recommended) {
			showTime += 3.5f;
		} else if (!challenge.Locked) {
			showTime += 2;
			Utils.CallLater(() => {
				Audio.Instance.PlaySfx("notification_6", 1, 0, false, OptionsManager.Instance.sfxVolume * 0.6f);
				ChangeIconToCheck();
			}, 0.5f);
		}

		// The name is captured so the timer hides only the alert it belongs to; a later alert with
		// identical name text would also be hidden.
		var name = _nameLabel.text;
		Utils.CallLater(()=>HideIfStillActive(name), showTime);
	}

	void ChangeIconToCheck ()
	{
		// The icon shrinks, swaps to the check sprite after the 0.2 s shrink, then grows back by
		// replaying the same animation in reverse.
		ActiveAnimation.Play(_iconWrapper.animation, kShrinkAnimationName, AnimationOrTween.Direction.Forward, 
									AnimationOrTween.EnableCondition.EnableThenPlay, 
									AnimationOrTween.DisableCondition.DoNotDisable);	
		Utils.CallLater(() => {
			_icon.spriteName = "check";
			_icon.ScaleAbsolute(2);
			ActiveAnimation.Play(_iconWrapper.animation, kShrinkAnimationName, AnimationOrTween.Direction.Reverse, 
										AnimationOrTween.EnableCondition.EnableThenPlay, 
										AnimationOrTween.DisableCondition.DoNotDisable);
		}, ChallengeAlert.kShrinkAnimationDuration);
	}

	public void Hide () {
		if (!Visible)
			return;
		ActiveAnimation.Play(_wrapper.animation, kAnimationName, AnimationOrTween.Direction.Reverse, 
											AnimationOrTween.EnableCondition.DoNothing, 
											AnimationOrTween.DisableCondition.DisableAfterReverse);
		if (!_queue.Any()) {
			Audio.Instance.PlaySfx("woosh_2", -1, 0.1f, false, OptionsManager.Instance.sfxVolume * 0.4f);
		}
		Visible = false;
		// The next queued alert starts after the 0.25 s reverse animation.
		if (Enabled) {
			Utils.CallLater(() => {
				ProcessQueue();
			}, kAnimationDuration);
		}
	}

	public void HideIfStillActive (string text) {
		if (_nameLabel.text == text)
			Hide();
	}

	/// <summary>
	/// Runs the queue first in, first out and returns true only if a queued alert was started.
	/// _onQueueEmpty is cleared before invoking, so actions added during the call wait for the next
	/// empty queue.
	/// </summary>
	private bool ProcessQueue ()
	{
		if (!Enabled)
			return(false);

		if (_queue.Any()) {
			var act = _queue[0];
			_queue.RemoveAt(0);
			act.Invoke();
			return(true);
		}

		if (_onQueueEmpty != null) {
			var act = _onQueueEmpty;
			_onQueueEmpty = null;
			act.Invoke();
		}
		return(false);
		
	}

	public void ClearQueue () {
		_queue.Clear();
	}

	/// <summary>
	/// Emptying the name label stops pending HideIfStillActive timers from matching. Disabling
	/// makes later Show calls queue until Enabled is set true again.
	/// </summary>
	public void CancelShowing () {
		ClearQueue();
		_nameLabel.text = string.Empty;
		_wrapper.transform.localPosition = new Vector3(-10000f, -10000f, 0);
		Enabled = false;
		Visible = false;
	}
}
