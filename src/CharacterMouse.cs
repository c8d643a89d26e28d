/*
 * Turns the Mouse employee into a clickable character that, pressed once while the game clock runs
 * and no menu is open, squeaks, counts a catch and grants one random reward: coins, a rare special
 * recipe, or a scrap toward unlocking a recipe. The pool's SetInUse attaches it under the
 * character container, and Release hides it, detaches it and makes it ready to pay out again.
 */
using UnityEngine;
using MetaFiz;
using Talbedex;

public class CharacterMouse  : CharacterBase {
	private bool rewardGiven;
	private const int kSpecialRecipeId = 81;
	private const int kSpecialRecipeRewardId = 180;
	/// <summary>
	/// Reshapes the base body: a tall, thin collider on the sprite routes presses to OnPress, and
	/// the shadow is destroyed and its field nulled.
	/// </summary>
	public CharacterMouse() : base((int) EEmployeeId.Mouse) {
		this.controller.rotateTowardMovementDirection = true;
		var collider = NGUITools.AddWidgetCollider(this.sprite.gameObject);
		UIEventListener.Get(sprite.gameObject).onPress += OnPress;
		this.speechContainer.localPosition = new Vector3(5, 12, -2);

		controller.SpriteAnimation.SetScale(MetaEmployeeManager.Instance.Get((int)EEmployeeId.Mouse).scale, true, 0.06f);
		collider.size = new Vector3(3, 305, 1);
		collider.center = new Vector3(0, 0.5f, 2);

		Talbedex.Extensions.SetLocalPositionY(this.sprite.transform, 0);
		GameObject.Destroy(this.shadow.gameObject);
		this.shadow = null;
	}

	/// <summary>
	/// Clearing rewardGiven lets a pooled mouse pay out again on its next use.
	/// </summary>
	public override void Release ()
	{
		base.Release ();
		Visible = false;

		this.go.transform.parent = null;
		this.rewardGiven = false;
	}

	public override void SetInUse ()
	{
		base.SetInUse ();
		this.go.transform.parent = CharacterContainer;
	}


	void OnPress(GameObject g, bool pressed) {
		// Only a press-down counts, and only once per use.
		if (pressed && FizMain.Instance.GameClockEnabled && this.rewardGiven == false && UIManager.Instance.CurrentMenu == NoMenu.Instance) {
			Speak("Eek!", 0.5f, EForceSpeechDirection.None);
			Audio.Instance.PlaySfx("squeak", 0.9f, 0.3f);
			FizMain.User.miceCaught++;
			MetaPlayerManager.Instance.Dirty = true;
			MetaReward reward = new MetaReward();
			reward.id = -3;
			// One draw picks the band: below 0.54 pays 25, below 0.74 pays 50, below 0.795 pays
			// 200, below 0.8 goes to the special branch, and anything else gives a scrap; for
			// example, 0.77 pays 200.
			float rand = Utils.RandomValue;
			if (rand < 0.54f) {
				reward.Name = "Small Coins";
				reward.overrideDescription = "`25!";
				reward.softCash = 25;
			}
			else if (rand < 0.74f) {
				reward.Name = "Medium Coins";
				reward.overrideDescription = "`50!";
				reward.softCash = 50;
			}
			else if (rand < 0.795f) {
				reward.Name = "Large Coins";
				reward.overrideDescription = "`200!";
				reward.softCash = 200;
			}
			else if (rand < 0.800f) {
				// Under 36 months this band still pays 200; after that the locked recipe 81 is
				// given as reward 180, or 1000 coins once that recipe is unlocked.
				if (FizMain.User.GetMonths() < 36) {
					reward.Name = "Large Coins";
					reward.overrideDescription = "`200!";
					reward.softCash = 200;
				}
				else if (MetaRecipeManager.Instance.Get(kSpecialRecipeId).Locked) {
					reward = MetaRewardManager.Instance.Get(kSpecialRecipeRewardId);
				}
				else {
					// No more recipes to unlock. Give a prize instead
					reward.Name = "Mousetrap Maibock already owned";
					reward.overrideDescription = "`1000!";
					reward.softCash = 1000;
				}
			}
			else {
				int recipeId = MetaScrapSetManager.Instance.GetScrap();
				MetaRecipe recipe = MetaRecipeManager.Instance.Get(recipeId);
				// If no recipe comes back, the recipe already has three scraps, or it is already
				// unlocked, the catch pays 50 coins instead; a returned recipe is also marked
				// finished.
				if (recipe == null || recipe.numScraps >= 3 || recipe.Locked == false) {
					reward.overrideDescription = "`50!";
					reward.softCash = 50;
				if (recipe != null) {
						MetaScrapSetManager.Instance.MarkFinished(recipe.id);
					reward.Name = "Scrap Recipe already finished";
					} else {
						reward.Name = "No Scrap-able Recipes";
					}

				}
				else {
					recipe.numScraps++;
					// The third scrap, taking the count from 2 to 3, unlocks, shows and announces
					// the recipe and re-runs recipe challenges; earlier scraps only clear its
					// session scrap description.
					if (recipe.numScraps == 3) {
						recipe.Visible = true;
						recipe.Locked = false;
						recipe.isNewToUser = true;
						if (FizMain.User != null) {
							recipe.sortOrderZeroIsFirst = Mathf.RoundToInt(FizMain.User.GetMonths());
						}
						NotificationBanner.Instance.Show(string.Format("New Recipe: {0} Discovered!", recipe.Name));
						MetaScrapSetManager.Instance.MarkFinished(recipe.id);
						MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeRecipe>();
					}
					else {
						MetaRecipeManager.Instance.ClearSessionScrapDescription(recipe.id);
					}
					MetaRecipeManager.Instance.Dirty = true;
					SaveManager.Instance.SaveWhenAppropriate();
					// A scrap pays 0 coins and only names the recipe.
					reward.softCash = 0;
					reward.Name = string.Format("Scrap: {0}", recipe.Name);
					reward.overrideDescription = string.Format("Recipe #{0} Scrap!", recipe.id);
				}
			}
			// Once granted, the reward's description floats up at the mouse's local position.
			if (reward != null) {
				MetaRewardManager.Instance.GetReward(reward, () => {
					FizMain.Instance.floatingTextPool.GetItem().Go(reward.GetDescription(), this.go.transform.localPosition, 0, 0);
				});
			}
			this.rewardGiven = true;
		}
	}
}
