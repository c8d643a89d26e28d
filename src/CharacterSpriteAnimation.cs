/*
 * Plays frame-by-frame sprite animations for a character. A setup call binds the sprite, the
 * shadow where there is one, and an outfit; ChangeState picks the outfit's clip for a state; and
 * Update advances frames by elapsed time, rewriting the sprite name and reapplying the stored
 * scale on each frame.
 */
using UnityEngine;
using MetaFiz;
using Talbedex;
public class CharacterSpriteAnimation : MonoBehaviour {
	
	private UISprite _sprite;
	private UISprite _shadow;
	private float _scale;
	private MetaOutfit _outfit;
	private CharacterAnimation _anim;
	private int _frame;
	private float _accumulation;
	private EAnimationState _state;

	/// <summary>
	/// When false, frames freeze while the game clock is disabled.
	/// </summary>
	public bool animateDuringPause = true;

	/// <summary>
	/// Stays at -1 until a SetScale call stores a limit; the one-argument SetScale reuses whatever
	/// flags were stored last.
	/// </summary>
	private float _maximumHeightPercentage = -1;
	private bool _adjustForPointFiltering;

	public EAnimationState State {
		get {
			return _state;
		}
	}

	public void PopulateCharacter(CharacterBase character) {
		this._sprite = character.sprite;
		this._shadow = character.shadow;
		this._outfit = character.metaEmployee.GetOutfit();
		this.ChangeState(EAnimationState.Idle, true);
		float origHeight = SetScale(character.metaEmployee.scale, true, 0.24f);
		// Shifts the sprite down by eight times its original height, rounded: an origHeight of 2.4
		// gives -19.2, which is set as -19.
		this._sprite.cachedTransform.SetLocalPositionY(Mathf.Round(origHeight * -8));
	}

	public void PopulateSimpleAnimationOnly(MetaOutfit outfit, EAnimationState state, UISprite sprite, float scale = 1) {
		this._outfit = outfit;
		this._sprite = sprite;
		this.SetScale(scale);
		ChangeState(state, true);
	}


	public float SetScale(float val) {
		return SetScale(val, _adjustForPointFiltering, _maximumHeightPercentage);
	}
	public float SetScale(float val, bool adjustForPointFiltering, float maximumHeightPercentage) {
		_adjustForPointFiltering = adjustForPointFiltering;
		_maximumHeightPercentage = maximumHeightPercentage;
		float origHeight =_sprite.ScaleAbsolute(val, _adjustForPointFiltering, _maximumHeightPercentage);
		this._scale = val;
		return origHeight;
	}

	public void ChangeState(EAnimationState newState) {
		ChangeState(newState, false);
	}

	public void ChangeState(EAnimationState newState, bool force) {
		// Without an outfit, only the Unknown state may go on; any state other than the four named
		// ones keeps the previous clip but still restarts it.
		if (this._outfit == null && this._state != EAnimationState.Unknown) {
			Log.Error("Trying to change to a state other than Unknown on a CharacterSpriteAnimation that has no costume.");
			return;
		}
		if (_state == newState && !force) {
			return;
		}
		this._state = newState;
		if (this._state == EAnimationState.Idle) {
			this._anim = this._outfit.idle;
		}
		else if (this._state == EAnimationState.Walking) {
			this._anim = this._outfit.walking;
		}
		else if (this._state == EAnimationState.Working) {
			this._anim = this._outfit.working;
		}
		else if (this._state == EAnimationState.Celebrate) {
			this._anim = this._outfit.celebrate;
		}
		this._accumulation = 0;
		this._frame = 0;
		// Looping clips start at a random point within their first frame, so characters sharing a
		// clip do not change frames in step.
		if (this._anim.loop) {
			this._accumulation = Utils.RandomRange(0, _anim.SecondsPerFrame);
		}
		UpdateSpriteToFrame();
	}

	void Update () {
		if (_anim == null || (FizMain.Instance.GameClockEnabled == false && animateDuringPause == false)) {
			return;
		}
		if (_anim.frameSpriteNames.Length == 0) {
			Log.Warning(string.Format("Outfit {0} has no frameSpriteNames for anim state {1}.", this._outfit, this._state));
			return;
		}
		_accumulation += Time.deltaTime;
		// The loop spends whole frame periods, so one update can advance several frames: at 0.1 s
		// per frame, 0.05 stored plus 0.17 elapsed steps two frames and keeps 0.02.
		while (_accumulation >= _anim.SecondsPerFrame) {
			_accumulation -= _anim.SecondsPerFrame;
			this._frame++;
			if (this._frame == this._anim.frameSpriteNames.Length) {
				if (this._anim.loop) {
					this._frame = 0;
				}
				else {
					// A finished one-shot clip falls back to Idle when an outfit exists; otherwise
					// it restarts.
					if (this._outfit != null) {
						ChangeState(EAnimationState.Idle);
					}
					else {
						this._frame = 0;
					}
				}
			}
			UpdateSpriteToFrame();
		}
	}
	private void UpdateSpriteToFrame() {
		_sprite.spriteName = _anim.frameSpriteNames[_frame];
		// Scale is reapplied after every sprite name change; the shadow uses a fixed 0.03 height
		// limit instead of the stored one.
		_sprite.ScaleAbsolute(_scale, _adjustForPointFiltering, _maximumHeightPercentage);
		if (_shadow != null) {
			_shadow.ScaleAbsolute(_scale, _adjustForPointFiltering, 0.03f);
		}
	}

}
