/*
 * Builds a feedback popup from a prefab once, wires a placeholder prompt into its text input, and
 * leaves it hidden until Show is called. Send reports the label text through Analytics under a
 * tester name kept in PlayerPrefs. When no name is stored yet, it first asks for one in a new
 * EnterTextModal, stores it and then sends. Send and Cancel both restore the prompt and hide the
 * popup.
 */
using Talbedex;
using MetaFiz;
using UnityEngine;


public class FeedbackModal
{
	private FeedbackModal()
	{
		PrefabGo = Utils.InstantiateGameObject("Prefabs/Modals/FeedbackModal");

		_feedbackLabel = PrefabGo.transform.Find("FeedbackLabel").GetComponent<UILabel>();
		_inputComponent = PrefabGo.GetComponent<TalbedexUIInput>();
		_inputComponent.onFocus += delegate(bool focus)
		{
			// The label can carry trailing '|' caret characters while editing, so they are trimmed
			// before comparing; only the untouched prompt is cleared on focus, not text the user
			// typed.
			if (focus && _feedbackLabel.text.TrimEnd('|') == kDefaultText)
			{
				_inputComponent.text = string.Empty;
			}
			else if (!focus && string.IsNullOrEmpty(_feedbackLabel.text))
			{
				_inputComponent.text = kDefaultText;
			}
		};

		UIEventListener.Get(PrefabGo.transform.Find("SendButton").gameObject).onClick += delegate
		{
			// Once a name is stored, later sends skip the name prompt entirely.
			if (PlayerPrefs.HasKey("AndroidTesterName"))
			{
				Analytics.TrackEvent("Android Feedback",
					string.Format("From {0}", PlayerPrefs.GetString("AndroidTesterName")), _feedbackLabel.text);
				Reset();
				Hide();
				NotificationBanner.Instance.Show("Feedback Sent, thank you.");
			}
			else
			{
				var enterText = new EnterTextModal();
				enterText.Show("Your name? (So we can respond to you)",
					"Anonymous", delegate(string name) {
						PlayerPrefs.SetString("AndroidTesterName", name);
						// A save is requested right after the name is stored, so later sends can
						// find the key.
						SaveManager.Instance.SaveAtEndOfFrame();

						Analytics.TrackEvent("Android Feedback",
							string.Format("From {0}", name), _feedbackLabel.text);
						Reset();
						Hide();
						NotificationBanner.Instance.Show("Feedback Sent, thank you.");
					}
				);
				// The name prompt is placed at z -260, past the -250 that Show gives this popup.
				enterText.PrefabGo.transform.SetLocalPositionZ(-260);
			}
		};

		UIEventListener.Get(PrefabGo.transform.Find("CancelButton").gameObject).onClick += delegate
		{
			Reset();
			Hide();
		};

		// The constructor ends with the prompt text in place and the popup inactive.
		Reset();
		Hide();
	}

	////Properties
	public static FeedbackModal Instance { get { return Singleton<FeedbackModal>.Instance; } }
	public GameObject PrefabGo { get; private set; }

	////Members
	private const string kDefaultText = "Thoughts about the game? Notice a bug? Send a report to the team here.\n\nPlease be specific, e.g. 'The Art of Beer Event won't Open when it says it will', instead of 'this event is broken'";
	private UILabel _feedbackLabel;
	private TalbedexUIInput _inputComponent;


	////TalbedexUIInput-related functions below

	public void SetText(string text)
	{
		_inputComponent.text = text;
	}

	private void Reset()
	{
		_inputComponent.text = kDefaultText;
	}

	public void Hide()
	{
		NGUITools.SetActive(PrefabGo, false);
	}

	public void Show()
	{
		NGUITools.SetActive(PrefabGo, true);
		PrefabGo.transform.SetLocalPositionZ(-250f);
	}
}
