/*
 * Provides the pooled on-screen body used by employee characters. Populate instantiates the
 * character prefab under a lazily found container, wires up the sprite, shadow and speech bubble,
 * and attaches an animation controller that aligns and moves the body. Speech text resizes and
 * flips its bubble, and Speak clears it after a delay unless it has been replaced. The station
 * methods place the character at, or send it to, the current scene's work stations, while
 * SetInUse, Release and Available track whether the pool has handed it out.
 */
using UnityEngine;
using MetaFiz;
using ProtoBuf;

namespace Talbedex
{
	public class CharacterBase : IPoolable
	{

		public const string kPathPrefix = "Prefabs/Game/";
		/// <summary>
		/// Found once under the parent of the UI camera's transform and cached in a static; the
		/// panel and floating-text lookups depend on it.
		/// </summary>
		public static Transform CharacterContainer {
			get {
				if (_characterContainer == null) {
					_characterContainer = UIManager.Instance.UICameraComponent.transform.parent.Find("CharacterContainer");
				}
				return _characterContainer;
			}
		}

		public static UIPanel CharacterContainerUIPanel {
			get {
				if (_characterContainerUIPanel == null) {
					_characterContainerUIPanel = CharacterContainer.GetComponent<UIPanel>();
				}
				return _characterContainerUIPanel;
			}
		}

		public static Transform FloatingTextContainer {
			get {
				if (_floatingTextContainer == null) {
					_floatingTextContainer = CharacterContainer.Find("FloatingTextContainer");
				}
				return _floatingTextContainer;
			}
		}
		public const string kPrefabName = "CharacterBase";
		/// <summary>
		/// Each new body gets a sprite depth of 2 minus the running count: 1 for the first, 0 for
		/// the second, -1 for the third.
		/// </summary>
		private static int _instanceCount = 0;
		private const float kMaxSpeechX = 326;

		private int _depthOffset;

		private static Transform _characterContainer;
		public static UIPanel _characterContainerUIPanel;
		private static Transform _floatingTextContainer;

		public GameObject go;
		public UISprite sprite;
		public UISprite shadow;
		public Transform spriteContainer;
		public Transform speechContainer;
		private UILabel _speechLabel;
		private UISprite _speechBubble;
		public MetaEmployee metaEmployee;
		public CharacterAnimationController controller;
		protected bool _inUse;
		private bool _visible = true;

		public CharacterBase(int metaEmployeeId) {
			Populate(MetaEmployeeManager.Instance.Get(metaEmployeeId));
		}

		public CharacterBase(MetaEmployee me) {
			Populate(me);
		}

		public virtual void SetInUse() {
			_inUse = true;
		}

		public void Populate(MetaEmployee me) {
			// Populating an existing body again destroys its old GameObject but keeps its depth;
			// only a first populate takes a new depth.
			if (go != null) {
				GameObject.Destroy(go);
			}
			else {
				_instanceCount++;
				_depthOffset = 2 - _instanceCount;
			}
			this.metaEmployee = me;
			this.go = Utils.InstantiateGameObject(kPathPrefix + kPrefabName, CharacterContainer);
			this.spriteContainer = go.transform.Find("spriteContainer");
			this.sprite = spriteContainer.Find("sprite").GetComponent<UISprite>();
			this.shadow = go.transform.Find("shadow").GetComponent<UISprite>();
			this.speechContainer = go.transform.Find("speech");
			if (speechContainer != null) {
				this._speechLabel = speechContainer.Find("label").GetComponent<UILabel>();
				this._speechBubble = speechContainer.Find("bubble").GetComponent<UISprite>();
				// The bubble at -2 and the label at -1 keep the text above its bubble.
				this._speechBubble.depth = -2;
				this._speechLabel.depth = -1;
			}
			this.go.name = this.metaEmployee.Name;
			this.sprite.depth = _depthOffset;
			this.sprite.doNotModifyBaseDepth = true;
			// Switching off and then on leaves the GameObject active and _visible true.
			this.Visible = false;
			this.Visible = true;

			SetSpeechText(string.Empty);

			controller = go.AddComponent<CharacterAnimationController>();
			controller.Init(this, 150);
			// Speed values are drawn at random from 140 to 160 and from 80 to 100, so characters
			// differ slightly.
			controller.SetMovementCapabilities(Utils.RandomRange(140, 160), Utils.RandomRange(80, 100));


			_inUse = true;
		}
		/// <summary>
		/// After this runs, the label is null, so SetSpeechText does nothing and SpeechText returns
		/// empty.
		/// </summary>
		public void DestroySpeech() {
			Transform speech = go.transform.Find("speech");
			if (speech == null) {
				return;
			}
			GameObject obj = speech.gameObject;
			if (obj == null) {
				return;
			}
			GameObject.Destroy(obj);
			_speechLabel =null;
			_speechBubble =null;
		}
		private void SetSpeechText(string text) {
			SetSpeechText(text, EForceSpeechDirection.None);
		}
		private void SetSpeechText(string text, EForceSpeechDirection forceDirection) {
			if (_speechLabel == null) {
				return;
			}
			_speechBubble.transform.parent.animation.Play();
			_speechLabel.text = text;
			if (string.IsNullOrEmpty(text)) {
				_speechBubble.enabled = false;
				_speechLabel.enabled = false;
			}
			else {
				_speechBubble.enabled = true;
				_speechLabel.enabled = true;

				Vector3 scale = _speechLabel.transform.localScale;
				Vector2 relSize = _speechLabel.relativeSize;
				// A relative height of 1 is treated as one line, and its width is measured from
				// the font; the bubble is the label's size times its scale plus 20, so size (5,1)
				// at scale 20 gives a 120 by 40 bubble.
				if (relSize.y == 1) {
					relSize.x = _speechLabel.font.CalculatePrintedSize(_speechLabel.text, _speechLabel.supportEncoding, _speechLabel.symbolStyle).x;
				}
				_speechBubble.transform.localScale = new Vector3(relSize.x * scale.x + 20, relSize.y * scale.y + 20, 1);

				// The bubble flips to the left when Left is forced, or when Right is not forced
				// and the character stands at x 326 or beyond.
				if (forceDirection == EForceSpeechDirection.Left || (forceDirection != EForceSpeechDirection.Right && go.transform.localPosition.x >= kMaxSpeechX)) {
					_speechBubble.transform.eulerAngles = new Vector3(0, 180, 0);
					_speechBubble.transform.SetLocalPositionX(-59f);
					_speechLabel.transform.SetLocalPositionX(-69f);
					_speechLabel.pivot = UIWidget.Pivot.BottomRight;
					speechContainer.transform.SetLocalPositionX(23f);
				}
				else {
					_speechBubble.transform.eulerAngles = Vector3.zero;
					_speechBubble.transform.SetLocalPositionX(0f);
					_speechLabel.transform.SetLocalPositionX(10f);
					_speechLabel.pivot = UIWidget.Pivot.BottomLeft;
					speechContainer.transform.SetLocalPositionX(38f);
				}

			}
		}
		public string SpeechText {
			get {
				if (_speechLabel == null) {
					return string.Empty;
				}
				return _speechLabel.text;
			}
		}

		public void Speak(string text) {
			Speak(text, EForceSpeechDirection.None);
		}

		public void Speak(string text, EForceSpeechDirection direction) {
			// The default duration is 0.15 s per character plus 1 s, so "Hello" stays for 1.75 s.
			Speak(text, text.Length*0.15f+1, direction);
		}

		public void Speak(string text, float duration, EForceSpeechDirection direction) {
			SetSpeechText(text, direction);
			if (!string.IsNullOrEmpty(text)) {
				// The delayed clear runs only if the same text is still shown, so a newer line is
				// not cut short.
				Utils.CallLater(() =>  {
					if (this.SpeechText == text) {
						this.SetSpeechText(string.Empty);
					}
				}, duration);
			}
		}
		public void AlignToStation() {
			SceneBase scene = FizMain.Instance.CurrentScene;
			if (scene == null) {
				return;
			}
			// An idle character is aligned to station01, has wandering turned on, and is then
			// snapped to the idle spot chosen as the controller's target; stations not listed here
			// do nothing.
			switch (this.metaEmployee.station) {
				case EWorkStation.Idle:
					controller.AlignTo(scene.station01.transform);
					controller.wanderEnabled = true;
					controller.MoveToIdleLocation();
					controller.AlignTo(controller.targetPos);
					break;

				case EWorkStation.Cleaning:
					controller.AlignTo(scene.cleaningStation);
					break;

				case EWorkStation.Mashing:
					controller.AlignTo(scene.mashingStation);
					break;

				case EWorkStation.Boiling:
					controller.AlignTo(scene.boilingStation);
					break;

				case EWorkStation.Fermenting:
					controller.AlignTo(scene.fermentingStation);
					break;

				case EWorkStation.Packaging:
					controller.AlignTo(scene.packagingStation);
					break;
			}
		}
		public void GoToWork(EWorkStation station, bool instantly) {
			SceneBase scene = FizMain.Instance.CurrentScene;
			if (scene == null) {
				return;
			}
			// The station is stored and the employee manager marked dirty even when no target is
			// found, as for Idle, and nothing moves.
			this.metaEmployee.station = station;
			MetaEmployeeManager.Instance.Dirty = true;
			Transform target = null;
			switch (this.metaEmployee.station) {
				case EWorkStation.Cleaning:
					target = scene.cleaningStation;
					break;

				case EWorkStation.Mashing:
					target = scene.mashingStation;
					break;

				case EWorkStation.Boiling:
					target = scene.boilingStation;
					break;

				case EWorkStation.Fermenting:
					target = scene.fermentingStation;
					break;

				case EWorkStation.Packaging:
					target = scene.packagingStation;
					break;
			}
			if (target != null) {
						// With instantly set, the character first snaps to the target and then
						// gets the same MoveTo, with DoWork passed as the callback.
						if (instantly) {
							controller.AlignTo(target);
							controller.MoveTo(target, false, controller.DoWork, false, false);
						}
						else {
							controller.MoveTo(target, false, controller.DoWork, false, false);
						}
			}
		}

		public bool Visible {
			get {
				return _visible;
			}
			set {
				_visible = value;
				if (this.go != null) {
					NGUITools.SetActive(this.go, _visible);
				}
			}
		}

		#region IPoolable implementation

		/// <summary>
		/// Release marks the body free and hides it; Available reports the opposite of _inUse,
		/// which Populate and SetInUse set to true.
		/// </summary>
		public virtual void Release ()
		{
			_inUse = false;
			Visible = false;
		}

		public bool Available {
			get {
				return !_inUse;
			}
		}

		#endregion
	}
}
