/*
 * Shows a scripted message with typewriter text, a single Next/Done button and an optional
 * heads-or-tails prompt. Show expands tokens in the message, plays the opening animation only when
 * the modal is not already up, and keeps the button hidden until typing finishes; clicking the
 * background skips the typing. The button runs the caller's action. When the message held the
 * coin-toss token, a temporary coin-toss dialog comes first, and its choice is fed back through
 * OnButtonClicked. Hide plays the reverse animation, delays the base hide until it ends, and
 * clears the coin-toss state and the game-clock lock.
 */
namespace Talbedex {
	using System;
	using MetaFiz;
	using UnityEngine;

	public class MessageModal : ModalBase {
		const string kAnimationName = "MessageModalIn";
		/// <summary>
		/// Time HideDefault waits after the reverse animation starts.
		/// </summary>
		const float kAnimationDuration = 0.26f;

		private GameObject _button;
		private UILabel _buttonLabel;
		private Action _onClickedAction;
		private TypewriterText _typewriter;
		/// <summary>
		/// True while shown or opening. It prevents replaying the open animation between
		/// consecutive messages and cancels a delayed base hide when Show runs again within
		/// kAnimationDuration.
		/// </summary>
		private bool _visible;
		private GameObject _wrapper;
		/// <summary>
		/// Set by a [cointoss] token; the next button click asks for heads or tails before the
		/// action runs.
		/// </summary>
		private bool _tossCoin = false;
		/// <summary>
		/// Last choice, substituted for [coinresult] in later messages until Hide clears it.
		/// </summary>
		private string _coinTossResult = "";



		public MessageModal() {}



		public static MessageModal Instance {
			get { return Singleton<MessageModal>.Instance; }
		}



		public override string PrefabPath {
			get { return "MessageModal"; }
		}



		public override void Init() {
			base.Init();

			_wrapper = PrefabGo.transform.Find("Wrapper").gameObject;
			// Points the base references at the children under Wrapper, so SetDimensions lays out
			// this prefab's widgets.
			_background = _wrapper.transform.Find("Background").GetComponent<UISlicedSprite>();
			_buttonContainer = _wrapper.transform.Find("ButtonContainer").GetComponent<UITable>();
			_title = _wrapper.transform.Find("Title").GetComponent<UILabel>();
			_message = _wrapper.transform.Find("Message").GetComponent<UILabel>();

			_button = AddButton("Next", OnButtonClicked);
			_buttonLabel = _button.transform.Find("Label").GetComponent<UILabel>();

			SetDimensions(800, 440);

			_typewriter = _message.gameObject.GetComponent<TypewriterText>();
			UIEventListener.Get(_background.gameObject).onClick += BackgroundClicked;

			DestroyOnHide = false;
			DisableGameClockOnShow = true;
		}



		private void BackgroundClicked(GameObject go) {
			if (_typewriter.enabled) {
				_typewriter.Skip();
			}
		}



		/// <summary>
		/// Does not call the base. Scales the background to w by h, places the title 40 units below
		/// the top edge and the buttons 40 above the bottom, and wraps text at 80% of w. For 800 by
		/// 440: title y = 180, buttons y = -180, line width 640.
		/// </summary>
		public override void SetDimensions(float w, float h) {
			_dimensions.x = w;
			_dimensions.y = h;

			_background.transform.localScale = new Vector3(w, h, 1);

			_title.lineWidth = (int)(w * 0.8f);
			_title.transform.SetLocalPositionY(h * 0.5f - 40);

			_message.lineWidth = (int)(w * 0.8f);
			_message.transform.SetLocalPositionY(13f);

			_buttonContainer.transform.SetLocalPositionY(h * -0.5f + 40);
		}



		/// <summary>
		/// Each coin-toss button records its choice, clears _tossCoin and calls back with the same
		/// object, which takes the else branch and runs the stored action. The main button is
		/// hidden meanwhile.
		/// </summary>
		private void OnButtonClicked(GameObject go) {
			if (_tossCoin) {
				// Do the coin toss, get the result
				ModalBase mb = new ModalBase();
				mb.PrefabGo.name = "CoinTossModal";
				mb.AddButton("Heads", delegate(GameObject GameObject) {
					_coinTossResult = "Heads";
					mb.Hide();
					Analytics.TrackEvent("Gameplay", "Pride of the City Coin Toss", "Heads");
					_tossCoin = false;
					OnButtonClicked(go);

				});
				mb.AddButton("Tails", delegate(GameObject GameObject) {
					_coinTossResult = "Tails";
					mb.Hide();
					Analytics.TrackEvent("Gameplay", "Pride of the City Coin Toss", "Tails");
					_tossCoin = false;
					OnButtonClicked(go);
				});
				mb.SetDimensions(600, 280);
				mb.SetText(title: "Coin Flip", message: "Heads or tails?", resizable: false);
				mb.DestroyOnHide = true;
				mb.Show();
				mb.HideX();
				NGUITools.SetActive(_button, false);
			} else {
				if (_onClickedAction != null) {
					_onClickedAction();
				}
			}

		}



		/// <summary>
		/// Token expansion reads staff entries 0 to 3 and the highest-quality batch even when their
		/// tokens are absent, so the player needs at least four staff ids and such a batch.
		/// </summary>
		public void Show(string title, string message, bool lastMessage, Action onClick) {
			// Replace tag tokens with text.


			message = message.Replace("[key]", string.Format("[{0}]", "e79e00"));
			message = message.Replace("[em]", string.Format("[{0}]", "175aad"));
			message = message.Replace("[name]", FizMain.User.Name);
			message = message.Replace("[nameupr]", FizMain.User.Name.ToUpper());
			message = message.Replace("[topbrew]", MetaFiz.MetaBeerBatchManager.Instance.HighestQualityBatch.GetRecipe().Name);
			message = message.Replace("[player]", MetaEmployeeManager.Instance.Get(FizMain.User.staffIds[0]).GetFirstName());
			message = message.Replace("[emp1]", MetaEmployeeManager.Instance.Get(FizMain.User.staffIds[1]).GetFirstName());
			message = message.Replace("[emp1pp]", MetaEmployeeManager.Instance.Get(FizMain.User.staffIds[1]).GetPossessivePronoun());
			message = message.Replace("[emp2]", MetaEmployeeManager.Instance.Get(FizMain.User.staffIds[2]).GetFirstName());
			message = message.Replace("[emp2dp]", MetaEmployeeManager.Instance.Get(FizMain.User.staffIds[2]).GetDirectPronoun());
			message = message.Replace("[emp3]", MetaEmployeeManager.Instance.Get(FizMain.User.staffIds[3]).GetFirstName());
			message = message.Replace("[coinresult]", _coinTossResult);

			// The [cointoss] token is removed from the text and only arms the coin toss.
			if (message.IndexOf("[cointoss]") != -1) {
				message = message.Replace("[cointoss]", "");
				_tossCoin = true;
			}
			// The message body is left empty because the typewriter writes it.
			SetText(title, "");
			_onClickedAction = onClick;

			_buttonLabel.text = lastMessage ? "Done" : "Next";

			if (!_visible) {
				ActiveAnimation.Play(_wrapper.animation, kAnimationName, AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
			}

			base.Show();
			Letterbox.Instance.SetDepth(PrefabGo.transform.localPosition.z + 1);

			_typewriter.Play(message);
			_typewriter.onFinish = OnTypingFinished;

			// The button stays hidden until OnTypingFinished, so the only way to advance early is
			// a background click to skip.
			NGUITools.SetActive(_button, false);
			_visible = true;

			// Locks the game clock while the message is up; Hide releases it.
			FizMain.Instance.GameClockEnabledLocked = true;
		}



		/// <summary>
		/// Carries out a save flagged elsewhere once the text is fully shown, then reveals the
		/// button.
		/// </summary>
		private void OnTypingFinished() {
			if (FizMain.Instance.SaveWhenAppropriateNeeded) {
				SaveManager.Instance.SaveAtEndOfFrame(SaveManager.Instance.Backup);
			}

			NGUITools.SetActive(_button, true);
		}



		/// <summary>
		/// Only a visible modal animates out, and the base hide waits kAnimationDuration in
		/// HideDefault. The coin-toss state is reset even when nothing was shown.
		/// </summary>
		public override void Hide(EAnimationStyle style = EAnimationStyle.ModeDefault) {
			FizMain.Instance.GameClockEnabledLocked = false;

			if (_visible) {
				ActiveAnimation.Play(_wrapper.animation, kAnimationName, AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DisableAfterReverse);
				Utils.CallLater(HideDefault, kAnimationDuration);
			}

			_tossCoin = false;
			_coinTossResult = "";
			_visible = false;
		}



		/// <summary>
		/// Skips the base hide if Show ran during the reverse animation.
		/// </summary>
		private void HideDefault() {
			if (!_visible) {
				base.Hide(EAnimationStyle.None);
			}
		}
	}
}
