/*
 * Shows a one-field text prompt whose default text acts as a grey placeholder. Show stores the
 * title, default and callback. Focusing clears an untouched default, and leaving an empty field
 * restores it. The Accept button and submit both hide the modal and pass the current text to the
 * callback; the default itself is passed if left unchanged.
 */
using UnityEngine;


namespace Talbedex
{
	/// <summary>
	/// Modal
	/// </summary>
	public class EnterTextModal : ModalBase
	{
		private TalbedexUIInput _input;
		private System.Action<string> _onFinish;
		private string _defaultText;
		private Color _normalColor;

		////Start
		public EnterTextModal() {}

		public override void Init()
		{
			base.Init();
			SetDimensions(800, 300);
			PrefabGo.transform.SetLocalPositionY(140);

			var content = Utils.InstantiateGameObject("Prefabs/Modals/EnterTextModalContents", PrefabGo.transform);
			_input = content.GetComponent<TalbedexUIInput>();
			_input.onFocus = OnFocus;
			_input.onSubmit = Finish;

			_normalColor = _input.label.color;

			AddButton("Accept", delegate(GameObject go) { Finish(); });

			SetText("Name Your Recipe", string.Empty, false);
			DestroyOnHide = true;
		}

		public void Show(string title, string inputDefault, System.Action<string> onFinish)
		{
			SetText(title, string.Empty, false);
			_input.text = inputDefault;
			_input.label.color = Color.grey;
			_defaultText = inputDefault;
			_onFinish = onFinish;
			Show();
		}

		public override void Hide(EAnimationStyle style = EAnimationStyle.Default)
		{
			base.Hide(style);
		}

		public void OnFocus(bool focused)
		{
			if (focused)
			{
				// Only an unchanged default is cleared, so text the user typed survives
				// refocusing.
				if (_input.text == _defaultText) _input.text = string.Empty;
				_input.label.color = _normalColor;
			}
			else
			{
				if (string.IsNullOrEmpty(_input.text))  _input.text = _defaultText;
				// The field goes back to grey only when the text still equals the default.
				_input.label.color = _input.text == _defaultText ? Color.grey : _normalColor;
			}
		}

		private void Finish()
		{
			Finish(_input.text);
		}

		private void Finish(string s)
		{
			// The modal hides before the callback runs, so the callback runs with this modal
			// already closed.
			Hide();
			_onFinish.Invoke(s);
		}
	}
}
