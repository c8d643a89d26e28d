/*
 * Base for menus backed by a prefab. The constructor instantiates PathPrefix plus PrefabPath,
 * hides it and registers menu animations, then passes subclasses the UI root's manual height minus
 * 640. Show and Hide return early based on Visible and either toggle the object or play a slide
 * animation. They can pause the game clock while shown, restoring its earlier state on hide, and
 * report views to analytics.
 */
using UnityEngine;
using MetaFiz;

namespace Talbedex
{
	/// <summary>
	/// Menu base.
	/// </summary>
	public abstract class MenuBase
	{
		public abstract string PrefabPath { get; }

		/// <summary>
		/// Init runs from the base constructor, so overrides run before the subclass constructor
		/// body but after its field initializers.
		/// </summary>
		public MenuBase()
		{
			Init();
			// A manual height of 720 passes 80; 640 passes 0.
			AdjustForVariableHeight(FizMain.Instance.uiRoot.manualHeight - 640);
		}

		protected virtual string PathPrefix { get { return("Prefabs/Menus/"); } }
		public virtual GameObject PrefabGo { get; private set; }
		public bool DisableGameClockOnShow { get; set; }
		protected bool SkipAnalytics { get; set; }
		public bool Visible { get; protected set; }

		protected bool _lastGameClockEnabledState;

		public virtual void Init ()
		{
			PrefabGo = Utils.InstantiateGameObject(PathPrefix + PrefabPath);
			PrefabGo.SetActiveRecursively(false);
			UIManager.Instance.AddMenuAnimations(PrefabGo);
		} 

		/// <summary>
		/// Scale the menu when the screen size changes.
		/// Default is to do nothing. Require/pointless for many but not all.
		/// </summary>
		/// <param name="difference">Difference.</param>
		public virtual void AdjustForVariableHeight (float difference) {}
		
		public virtual void Show ()
		{
			Show(EAnimationStyle.None);
		}
		
		public virtual void Show (EAnimationStyle style)
		{
			if (Visible)
				return;
			
			// Any style other than Left uses the right-hand animation; the name is only used when
			// the style is not None.
			string anim = style == EAnimationStyle.Left ? 
							"SlideInLeft" :
							"SlideInRight";

			if (style != EAnimationStyle.None) {
				PrefabGo.transform.localPosition = new Vector3(20000, 20000, 1);
				Audio.Instance.PlaySfx("woosh", 1, 0.15f, false);
				ActiveAnimation.Play(PrefabGo.animation, anim, AnimationOrTween.Direction.Forward, 
										AnimationOrTween.EnableCondition.EnableThenPlay, 
										AnimationOrTween.DisableCondition.DoNotDisable);
			} else {
				if (PrefabGo != null)
					NGUITools.SetActive(PrefabGo, true);
			}

			if (DisableGameClockOnShow) {
				// The earlier clock state is saved so Hide restores it rather than forcing the
				// clock on.
				_lastGameClockEnabledState = FizMain.Instance.GameClockEnabled;
				FizMain.Instance.GameClockEnabled = false;
			}
			if (!SkipAnalytics) {
				Analytics.TrackView (PrefabGo.name);
			}

			Visible = true;
		}
		
		public virtual void Hide ()
		{
			Hide(EAnimationStyle.None);
		}

		public virtual void Hide (EAnimationStyle style)
		{
			if (!Visible)
				return;

			string anim = style == EAnimationStyle.Left ? 
							"SlideOutLeft" :
							"SlideOutRight";

			if (style != EAnimationStyle.None) {
				// DisableAfterForward deactivates the prefab once the slide-out ends, unlike the
				// immediate SetActive path.
				ActiveAnimation.Play(PrefabGo.animation, anim, AnimationOrTween.Direction.Forward, 
										AnimationOrTween.EnableCondition.EnableThenPlay, 
										AnimationOrTween.DisableCondition.DisableAfterForward);
			} else {
				NGUITools.SetActive(PrefabGo, false);
			}

			if (DisableGameClockOnShow) {
				FizMain.Instance.GameClockEnabled = _lastGameClockEnabledState;
			}

			// Modals leave the top bar name alone.
			if (this is ModalBase == false) {
				TopBarMenu.Instance.UpdateName();
			}
			Visible = false;
		}
		
		public virtual void GoBack ()
		{
			UIManager.Instance.PreviousMenu();
		}
	}
}
