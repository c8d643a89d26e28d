/*
 * A modal dialog built from the ModalBase prefab, with a title, message, button table, scrim and
 * close X. SetDimensions lays these out from a width and height. Added buttons go into the table
 * and raise the base height used when sizing to the message. Showing turns off the touch
 * controller, sets the prefab to UIManager's next modal depth and registers it; hiding reverses
 * this and can destroy the prefab.
 */
using UnityEngine;
using MetaFiz;

namespace Talbedex
{
	/// <summary>
	/// Modal base.
	/// </summary>
	public class ModalBase : MenuBase
	{
		public bool DestroyOnHide { get; set; }
		public override string PrefabPath { get { return("ModalBase"); } }
		
		protected UISlicedSprite _background;
		protected UILabel _message;
		protected UILabel _title;
		protected UITable _buttonContainer;
		protected UISprite _scrim;
		protected GameObject _x;
		protected int _buttonsAdded;
		public UILabel MessageLabel { get { return _message; } }
		protected Vector2 _dimensions = new Vector2();
		private float _buttonWidth;

		public override void Init ()
		{
			base.Init ();
			// The object is named after the runtime type, which MenuBase.Show sends to analytics
			// as the view name.
			PrefabGo.name = this.GetType().Name;
			// Child lookups happen only for the default prefab; subclasses with another PrefabPath
			// leave these fields null unless they set them.
			if (PrefabPath == "ModalBase") {
				_message = PrefabGo.transform.Find("Message").GetComponent<UILabel>();
				_title = PrefabGo.transform.Find("Title").GetComponent<UILabel>();
				_background = PrefabGo.transform.Find("Background").GetComponent<UISlicedSprite>();
				_buttonContainer = PrefabGo.transform.Find("ButtonContainer").GetComponent<UITable>();
				_scrim = PrefabGo.transform.Find("Scrim").GetComponent<UISprite>();
				_x = PrefabGo.transform.Find("X").gameObject;
				UIEventListener.Get(_x).onClick += XClicked;
			}
		}
		
		public void HideX () { NGUITools.SetActive(_x, false); }
		
		protected void XClicked (GameObject go)
		{
			Hide();	
		}
		
		public void SetText (string title, string message)
		{
			SetText(title, message, false);
		}
		
		public void SetText (string title, string message, bool resizable)
		{
			_title.text = title;
			_message.text = message;
			// Height is base height plus (scale.y + 3) times printed height. With no buttons,
			// scale.y 20 and printed height 2, that is 220 + 23 × 2 = 266. Width is kept from
			// _dimensions.x, which is 0 until SetDimensions is called.
			if (resizable) {
				var scale = _message.transform.localScale;
				scale.y += 3; // Pad the line height so the text is not clipped.
				var size = _message.font.CalculatePrintedSize(_message.text, _message.supportEncoding, _message.symbolStyle);
				SetDimensions(_dimensions.x, GetBaseHeight() + (scale.y * size.y));
			}
		}
		
		public void RepositionTable ()
		{
			_buttonContainer.Reposition();
		}
		
		/// <summary>
		/// Gets the base height.
		/// </summary>
		public virtual float GetBaseHeight () { return(_buttonsAdded > 0 ? 300 : 220); }
		
		/// <summary>
		/// For 600 × 400, the title sits at y 160, the buttons at y -96 and the X at (258, 158).
		/// Both labels wrap at 480, and the message is fixed at y 30.
		/// </summary>
		public virtual void SetDimensions (float w, float h)
		{
			_dimensions.x = w;
			_dimensions.y = h;
			_background.transform.localScale = new Vector3(w, h, 1);
			_title.lineWidth = (int)(w * 0.8f);
			_title.transform.SetLocalPositionY(h * 0.5f - 40f);
			_message.lineWidth = (int)(w * 0.8f);
			_message.transform.SetLocalPositionY(30);
			_buttonContainer.transform.SetLocalPositionY(h * -0.5f + 104f);
			_x.transform.SetLocalPositionX(w * 0.5f - 42f);
			_x.transform.SetLocalPositionY(h * 0.5f - 42f);
		}

		/// <summary>
		/// Sets up the button in the container based on the given parameters.
		/// </summary>
		public virtual GameObject AddButton (string label, UIEventListener.VoidDelegate onClick)
		{
			return(AddButton(label, 0, onClick));
		}

		/// <summary>
		/// Sets up the button in the container based on the given parameters.
		/// </summary>
		public virtual GameObject AddButton (string label, float width, UIEventListener.VoidDelegate onClick)
		{
			_buttonsAdded++;
			var buttonGo = Utils.InstantiateGameObject("Prefabs/Components/Common/Button", _buttonContainer.transform);	
			var text = buttonGo.transform.Find("Label").GetComponent<UILabel>();
			text.text = label;
			var background = buttonGo.transform.Find("Background").GetComponent<UISprite>();
			// A width of 0 keeps the prefab's background width. Otherwise the label wraps 12
			// narrower, so 200 gives 188.
			if (!Utils.Approx(0, width)) {
				background.transform.SetLocalScaleX(width);
				text.lineWidth = Mathf.RoundToInt(width - 12);
			}
			// Only the given handler is attached; clicking a button does not hide the modal.
			UIEventListener.Get(buttonGo).onClick += onClick;
			_buttonContainer.Reposition();
			return(buttonGo);
		}

		public override void Show (EAnimationStyle style)
		{
			// The guard is repeated here because the touch controller is disabled before
			// base.Show, which has its own guard.
			if (Visible)
				return;

			Talbedex.VCTouchController.Instance.enabled = false;
			base.Show(style);
			// The depth is set after base.Show, and IsHighestModal checks that this z equals
			// NextModalDepth plus 10.
			PrefabGo.transform.SetLocalPositionZ(UIManager.Instance.NextModalDepth);
			UIManager.Instance.AddModal(this);
			Audio.Instance.PlaySfx("pok");
		}
		
		public override void Hide (EAnimationStyle style)
		{
			if (!Visible)
				return;

			base.Hide(style);
			if (DestroyOnHide)
				GameObject.Destroy(PrefabGo);
			
			// Touch input is turned back on and the modal unregistered only after base.Hide has
			// run.
			Talbedex.VCTouchController.Instance.enabled = true;
			UIManager.Instance.RemoveModal(this);
		}

		public void RemoveScrim () {
			GameObject.Destroy (_scrim.gameObject);
		}

		public bool IsHighestModal { get { return(Mathf.Approximately(PrefabGo.transform.localPosition.z, UIManager.Instance.NextModalDepth + 10)); } }
	}
}
