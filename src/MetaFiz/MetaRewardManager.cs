/*
 * Grants rewards to the player. GetReward follows pointsToRewardId redirects, then either charges
 * the reward's soft price or hands the reward to the insufficient-funds modal instead. It then
 * applies each category of unlock, visibility change and grant across the other singleton
 * managers, marking each touched manager Dirty and showing banners when the reward asks for them.
 * It ends by requesting a save, calling onSuccess and sending an analytics event. Only
 * player-created rewards are written out. Patch keeps Locked and Visible from the stored copy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Talbedex;

namespace MetaFiz
{
	public class MetaRewardManager : MetaManager<MetaReward>
	{
        public const int kNewPlayerRewardId = 26;
        public const int kTutorialCompleteRewardId = 74;
        public const int kEdmundsLifeRewardId = 328;
        /// <summary>
        /// One-shot flag. GetReward copies it into a local and resets it at once, so it applies
        /// only to the next call, even if that call returns early. When the price is paid, the
        /// copied value is passed to AddCoins.
        /// </summary>
        public bool skipLowFundsOnNextGetReward;

        protected MetaRewardManager() {}

        private static MetaRewardManager _sInstance = new MetaRewardManager();

        /// <summary>
        /// Saves only player-created rewards.
        /// </summary>
        protected override List<MetaReward> DataForSaving
        {
            get
            {
                return _data.Where(x => x.PlayerCreated).ToList();
            }
        }

        /// <summary>
        /// Looks the id up on the singleton. An unknown id yields null, which logs a warning and
        /// grants nothing.
        /// </summary>
        public void GetReward(int id, Action onSuccess = null, Action onFailure = null)
        {
            GetReward(MetaRewardManager.Instance.Get(id), onSuccess, onFailure);
        }

		public void GetReward(MetaReward reward, Action onSuccess = null, Action onFailure = null)
		{
            // Read and reset before the null check, so a null reward still uses up the flag.
            bool skipLowFunds = skipLowFundsOnNextGetReward;
            skipLowFundsOnNextGetReward = false;

			if (reward == null)
			{
				Log.Warning("Trying to Give Player a null reward!");
				return;
			}
			// A redirect hands the whole grant, price included, to the target reward, and nothing
			// from this reward is applied.
			if (reward.pointsToRewardId != -1)
			{
				GetReward(MetaRewardManager.Instance.Get(reward.pointsToRewardId), onSuccess, onFailure);
				return;
			}
			var player = FizMain.User;
            // When the player's cash is short, nothing is granted here. The reward and both
            // callbacks go to the modal, and neither callback is called by this method. Rewards
            // with no item ids set skipShowingLowFundsModal before Show.
            if (reward.softPrice > 0)
            {
                if (player.softCash < reward.softPrice)
                {
                    if (reward.metaItemIds.Length == 0)
                    {
                        InsufficientFundsModal.Instance.skipShowingLowFundsModal = true;
                    }
                    InsufficientFundsModal.Instance.Show(reward, onSuccess, onFailure);
                    return;
                }

                Audio.Instance.PlaySfx("coins");
                // The price is deducted as a negative coin amount.
                FizMain.User.AddCoins(-reward.softPrice, skipLowFunds);
                MetaPlayerManager.Instance.Dirty = true;
            }
			// Challenge Rewards
			Meta meta;
			// Set by unlock, reveal or un-secret changes, but the banner shows only if the reward
			// also has showNotification.
			bool challengeNotification = false;
			foreach (var rid in reward.challengesUnlocked)
			{
				meta = MetaChallengeManager.Instance.Get(rid);
				if (meta != null)
				{
					meta.Locked = false;
					MetaChallengeManager.Instance.Dirty = true;
					challengeNotification = true;
				}
			}
			foreach (var id in reward.challengesVisible)
			{
				meta = MetaChallengeManager.Instance.Get(id);
				if (meta != null)
				{
					meta.Visible = true;
					MetaChallengeManager.Instance.Dirty = true;
					challengeNotification = true;
				}
			}
			foreach (var id in reward.challengesNotSecret)
			{
				var challenge = MetaChallengeManager.Instance.Get(id);
				if (challenge != null)
				{
					challenge.secret = false;
					MetaChallengeManager.Instance.Dirty = true;
					challengeNotification = true;
				}
			}
            // Only locked challenges are marked recommended. The banner is switched off while the
            // alert queue runs and back on once it empties. Each recommended challenge queues its
            // own re-enable callback.
            foreach (var id in reward.challengesRecommended)
            {
                MetaChallenge data = MetaChallengeManager.Instance.Get(id);
                if (data != null && data.Locked)
                {
                    data.recommended = true;

					// Supress NotificationBanner
					NotificationBanner.Instance.Enabled = false;
					ChallengeAlert.Instance.Show(data);
					ChallengeAlert.Instance.AddOnQueueEmpty(() => { NotificationBanner.Instance.Enabled = true; });

                    MetaChallengeManager.Instance.Dirty = true;
                }
            }
			if (reward.showNotification && challengeNotification)
			{
				NotificationBanner.Instance.Show("New challenges revealed!", () => UIManager.Instance.ChangeMenu(ChallengesMenu.Instance));
			}
			// Employee Rewards
			bool employeeNotification = false;
			// An unlocked employee also becomes visible and hireable in the same step.
			foreach (var id in reward.employeesUnlocked)
			{
				meta = MetaEmployeeManager.Instance.Get(id);
				if (meta != null)
				{
					meta.Locked = false;
					meta.Visible = true;
					(meta as MetaEmployee).hireable = true;
					MetaEmployeeManager.Instance.Dirty = true;
					employeeNotification = true;
				}
			}
			foreach (var id in reward.employeesVisible)
			{
				meta = MetaEmployeeManager.Instance.Get(id);
				if (meta != null)
				{
					meta.Visible = true;
					MetaEmployeeManager.Instance.Dirty = true;
					employeeNotification = true;
				}
			}
			if (reward.showNotification && employeeNotification)
			{
				NotificationBanner.Instance.Show("New Employees available!", ManageMenu.Instance.ShowHireMenu);

                // The hiring tip is skipped for the tutorial-complete reward.
                if(reward.id != kTutorialCompleteRewardId) 
                    MetaTipManager.Instance.ShowTip("whyHire");
			}
			// Equipment Rewards
			bool equipmentNotification = false;
			foreach (var id in reward.equipmentsUnlocked)
			{
				meta = MetaEquipmentManager.Instance.Get(id);
				if (meta != null)
				{
					meta.Locked = false;
					meta.Visible = true;
					MetaEquipmentManager.Instance.Dirty = true;
					// A TV is put to use at once when the player has no lifestyle set.
					if ((meta as MetaEquipment).type == EWorkStation.Tv && FizMain.User.LifestyleType == LifestyleType.None)
					{
						FizMain.User.UseEquipment(meta as MetaEquipment);
					}
					equipmentNotification = true;
				}
			}
			foreach (var id in reward.equipmentsVisible)
			{
				meta = MetaEquipmentManager.Instance.Get(id);
				if (meta != null)
				{
					meta.Visible = true;
					MetaEquipmentManager.Instance.Dirty = true;
					equipmentNotification = true;
				}
			}
			if (reward.showNotification && equipmentNotification)
			{
				NotificationBanner.Instance.Show("New Equipment available!", () => UIManager.Instance.ChangeMenu(EquipmentMenu.Instance));
			}
			// Event Rewards
			bool eventNotification = false;
			foreach (var id in reward.eventsVisible)
			{
				meta = MetaEventManager.Instance.Get(id);
				if (meta != null)
				{
					meta.Visible = true;
					MetaEventManager.Instance.Dirty = true;
					// The events banner fires only for events flagged visibleBeforeOpen, even
					// though every listed event becomes visible.
					if ((meta as MetaEvent).visibleBeforeOpen)
					{
						eventNotification = true;
					}
				}
			}
			foreach (var tuple in reward.eventsVisibleLater)
			{
				var metaEvent = MetaEventManager.Instance.Get(tuple.eventId);
				if (metaEvent != null)
				{
					// The reveal month is the player's current month plus Utils.RandomRange(min,
					// max). For example, at month 10 with a range of 2 to 4, the offset comes from
					// RandomRange(2, 4).
					metaEvent.visibleAtMonths = player.GetMonths() + Utils.RandomRange(tuple.inMonthsMin, tuple.inMonthsMax);
					MetaEventManager.Instance.Dirty = true;
				}
			}
			foreach (var id in reward.eventsNonVisible)
			{
				meta = MetaEventManager.Instance.Get(id);
				if (meta != null)
				{
					meta.Visible = false;
					MetaEventManager.Instance.Dirty = true;
				}
			}
			if (reward.showNotification && eventNotification)
			{
				NotificationBanner.Instance.Show("New Events available!", () => UIManager.Instance.ChangeMenu(EventsMenu.Instance));
			}
			// Item Rewards
			bool itemNotification = false;
			bool itemReceived = false;
			foreach (var id in reward.itemsUnlocked)
			{
				meta = MetaItemManager.Instance.Get(id);
				if (meta != null)
				{
					UnlockMetaItem(meta as MetaItem);
					itemNotification = true;
				}
			}
			foreach (var id in reward.itemsVisible)
			{
				meta = MetaItemManager.Instance.Get(id);
				if (meta != null)
				{
					meta.Visible = true;
					MetaItemManager.Instance.Dirty = true;
					itemNotification = true;
				}
			}
			// metaItemIds and metaItemQuantities are paired by index, and a missing quantity
			// defaults to 1. For example, ids [a, b] with quantities [5] add 5 of a and 1 of b.
			for (var i = 0; i < reward.metaItemIds.Length; i++)
			{
				var item = MetaItemManager.Instance.Get(reward.metaItemIds[i]);
				if (item != null)
				{
					UnlockMetaItem(item);
					var quantity = 1;
					if (reward.metaItemQuantities.Length > i)
					{
						quantity = reward.metaItemQuantities[i];
					}
					item.quantityOwned += quantity;
					
					// Receiving Nachos hides the LowAmountOfShop set.
					if (item.id == (int)EMetaItemId.Nachos)
					{
						MetaItemShopSetManager.Instance.Get((int)EMetaItemShopSetId.LowAmountOfShop).Visible = false;
						MetaItemShopSetManager.Instance.Dirty = true;
					}
					
					MetaItemManager.Instance.Dirty = true;
					itemReceived = true;
				}
			}
			if (reward.showNotification)
			{
				if (itemNotification)
				{
					NotificationBanner.Instance.Show("New Ingredients available!");
				}
				if (itemReceived)
				{
					NotificationBanner.Instance.Show("Ingredients added to your stock!");
				}
			}
			// Dirty is set even when the id is unknown. An item shop that is not yet scheduled
			// (months of 0 or less) gets its first appearance time set here.
			foreach (var id in reward.itemShopSetsVisible)
			{
				meta = MetaItemShopSetManager.Instance.Get(id);
				if (meta != null)
				{
					meta.Visible = true;
				}
				MetaItemShopSetManager.Instance.Dirty = true;

				if (FizMain.User.nextItemShopAppearanceMonths <= 0f)
				{
					FizMain.User.nextItemShopAppearanceMonths = FizMain.User.GetMonths() + Utils.RandomRange(MetaPlayer.ItemShopLoopTimeMonthsMin, MetaPlayer.ItemShopLoopTimeMonthsMax);
					MetaPlayerManager.Instance.Dirty = true;
				}
			}
			// Scraps Sets Rewards
			var scrapSetVisibile = false;
			foreach (var id in reward.scrapSetsVisible)
			{
				meta = MetaScrapSetManager.Instance.Get(id);
				if (meta != null)
				{
					meta.Visible = true;
					scrapSetVisibile = true;
				}
				MetaScrapSetManager.Instance.Dirty = true;
			}

			// The scrap set list is rebuilt only when at least one set actually became visible.
			if (scrapSetVisibile)
			{
				MetaScrapSetManager.Instance.UpdateList();
			}

			// Marketplace Rewards
			bool marketNotification = false;
			// Each unlocked marketplace gets the rounded seconds played plus a running index, so
			// marketplaces unlocked together keep their listed order. For example, 1234.6 seconds
			// gives 1235 and then 1236.
			var sortIndex = 0;
			foreach (var id in reward.marketplacesUnlocked)
			{
                meta = MetaMarketplaceManager.Instance.Get(id);
				if (meta != null)
				{

                    meta.Locked = false;
                    meta.Visible = true;

                    // The Dive Bar unlock shows a one-off message when the Great White Ale event
                    // is not visible and reduced yield is on. The event object is built only for
                    // display and is not added to any manager.
                    if (id == MetaMarketplaceManager.kDiveBarId && !MetaEventManager.Instance.Get(MetaEventManager.kGreatWhiteAleId).Visible && player.reducedYieldEnabled)
                    {
                        MetaEvent metaEvent = new MetaEvent();
                        metaEvent.Name = "Seeking a Ship";
                        metaEvent.availableMessages = new string[1];
                        metaEvent.messageTitle = "Seeking a Ship";
                        metaEvent.availableMessages[0] = "[em]You head over to Dive Bar, hoping to find a ship's captain that could help with your water main obstruction.  You wave down the barkeep and let him know the situation.[-]\n\n\"Underwater pipe issues, eh?  Sounds like something a small boat could handle, but the patrons here typically sail the ocean, not the lake.  I'll keep an ear to the ground just in case though, and send any interested parties your way.\"";
                        EventManager.Instance.ShowMessages(metaEvent, metaEvent.availableMessages);
                    }

                    (meta as MetaMarketplace).sortOrderZeroIsFirst = Mathf.RoundToInt(player.timePlayedSeconds) + sortIndex;
					MetaMarketplaceManager.Instance.Dirty = true;
					marketNotification = true;
					sortIndex += 1;
				}
			}
			foreach (var id in reward.marketplacesVisible)
			{
				meta = MetaMarketplaceManager.Instance.Get(id);
				if (meta != null)
				{
					meta.Visible = true;
					MetaMarketplaceManager.Instance.Dirty = true;
					marketNotification = true;
				}
			}
			foreach (var id in reward.marketplacesNonVisible)
			{
				meta = MetaMarketplaceManager.Instance.Get(id);
				if (meta != null)
				{
					meta.Visible = false;
					MetaMarketplaceManager.Instance.Dirty = true;
					// Hiding a marketplace also closes it if it is open.
					if ((meta as MetaMarketplace).isOpen)
					{
						(meta as MetaMarketplace).Close();
					}
					marketNotification = true;
				}
			}
			// Marketplace challenges are re-evaluated on any marketplace change, whether or not a
			// banner is shown.
			if (marketNotification)
			{
				MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeMarketplace>();
				if (reward.showNotification)
				{
					NotificationBanner.Instance.Show("New Marketplaces available!", () => UIManager.Instance.ChangeMenu(MarketplaceMenu.Instance));
				}
			}
			// recipe rewards
			bool recipeNotification = false;
			// Unlocking a recipe also unlocks and reveals all its ingredients. Its sort order is
			// stamped with the rounded seconds played.
			foreach (var id in reward.recipesUnlocked)
			{
				meta = MetaRecipeManager.Instance.Get(id);
				if (meta != null)
				{
					meta.Locked = false;
					meta.Visible = true;
					var recipe = (meta as MetaRecipe);
					var ingredients = recipe.GetIngredientsList();
					foreach (var it in ingredients)
					{
						UnlockMetaItem(it);
					}
					MetaItemManager.Instance.Dirty = true;
					MetaRecipeManager.Instance.Dirty = true;
					recipe.sortOrderZeroIsFirst = Mathf.RoundToInt(player.timePlayedSeconds);
					recipeNotification = true;
				}
			}
			foreach (var id in reward.recipesVisible)
			{
				meta = MetaRecipeManager.Instance.Get(id);
				if (meta != null)
				{
					meta.Visible = true;
					MetaRecipeManager.Instance.Dirty = true;
					recipeNotification = true;
				}
			}
			foreach (var id in reward.recipesNonVisible)
			{
				meta = MetaRecipeManager.Instance.Get(id);
				if (meta != null)
				{
					meta.Visible = false;
					MetaRecipeManager.Instance.Dirty = true;
				}
			}
			foreach (var id in reward.recipesLocked)
			{
				meta = MetaRecipeManager.Instance.Get(id);
				if (meta != null)
				{
					meta.Locked = true;
					MetaRecipeManager.Instance.Dirty = true;
				}
			}
			bool recipeScrapGiven = false;
			// Each listing adds one scrap. The change that brings the count to exactly 3 reveals,
			// unlocks and flags the recipe and marks its scrap set finished, so 2 to 3 triggers
			// this but 3 to 4 does not. Any other count clears the session scrap description. The
			// ingredients are unlocked in both cases.
			foreach (var id in reward.recipeScrapsGiven)
			{
				var recipe = MetaRecipeManager.Instance.Get(id);
				if (recipe != null)
				{
					recipe.numScraps += 1;
					recipeScrapGiven = true;
					MetaRecipeManager.Instance.Dirty = true;
					if (recipe.numScraps == 3)
					{
						recipe.Visible = true;
						recipe.Locked = false;
						recipe.isNewToUser = true;
						MetaScrapSetManager.Instance.MarkFinished(recipe.id);
					}
					else
					{
						MetaRecipeManager.Instance.ClearSessionScrapDescription(recipe.id);
					}
					// make the ingredients unlocked and visible
					var recipeItems = recipe.GetIngredientsList();
					foreach (var it in recipeItems)
					{
						UnlockMetaItem(it);
					}
				}
			}

			if (recipeScrapGiven)
			{
				if (reward.showNotification)
				{
					NotificationBanner.Instance.Show("New Recipe Scraps Found!");
				}
				// Recipe challenges can be evaluated twice in one call when both scraps and
				// recipes changed.
				MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeRecipe>();
			}

			if (recipeNotification)
			{
				if (reward.showNotification)
				{
					NotificationBanner.Instance.Show("New Recipes Available!");
				}
				MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeRecipe>();
			}
			// outfit rewards
			bool outfitNotification = false;
			foreach (var id in reward.outfitsUnlocked)
			{
				meta = MetaOutfitManager.Instance.Get(id);
				if (meta != null)
				{
					meta.Locked = false;
					meta.Visible = true;
					MetaOutfitManager.Instance.Dirty = true;
					outfitNotification = true;
				}
			}
			if (reward.showNotification && outfitNotification)
			{
				MetaTipManager.Instance.ShowTip("outfits");
				NotificationBanner.Instance.Show("New Outfit(s) available!", ManageMenu.Instance.ShowViewStaffMenu);
			}
			// set main scene
			if (reward.setSceneTo != EScene.None)
			{
				player.mainScene = reward.setSceneTo;
				MetaPlayerManager.Instance.Dirty = true;
				FizMain.Instance.ChangeScene(reward.setSceneTo);
			}
			// add storage
			player.storageSlots += reward.storageAdded;
			if (reward.showNotification && reward.storageAdded > 0)
			{
				NotificationBanner.Instance.Show("More Storage available!", () => UIManager.Instance.ChangeMenu(StorageMenu.Instance));
			}
			// add softCash
			player.AddCoins(reward.softCash);
			if (reward.showNotification && reward.softCash > 0)
			{
				NotificationBanner.Instance.Show("Coins added!", null, "coins");
			}
		
			// A reward carries a single special value, so at most one of these branches runs.
			if (reward.special == ESpecialRewardType.SameJobsButton)
			{
				FizMain.User.hasSameJobsAsLastBatchButton = true;
			}
			else if (reward.special == ESpecialRewardType.EnableDynamicEvents)
			{
				FizMain.User.dynamicEventsEnabled = true;
			}
            else if (reward.special == ESpecialRewardType.EnableSissyFussEvent)
            {
                FizMain.User.sissyFussEventEnabled = true;
            }
            else if (reward.special == ESpecialRewardType.EnableReducedYield)
            {
                FizMain.User.reducedYieldEnabled = true;
            }
            else if (reward.special == ESpecialRewardType.DisableReducedYield)
            {
                FizMain.User.reducedYieldEnabled = false;
            }
            else if (reward.special == ESpecialRewardType.EnableQuickModeOption)
            {
                FizMain.User.quickModeOptionEnabled = true;
            }
            else if (reward.special == ESpecialRewardType.SetMonthsIsGreaterThanForBlauMovingUp)
            {
                // Moves the challenge's month threshold to the current month plus a random value
                // from the CursedCuddles range.
                var challenge = MetaChallengeManager.Instance.Get(MetaChallengeManager.kBlauMovingUpMonthsGreaterThanId) as MetaChallengeMisc;
                challenge.monthsIsGreaterThan = FizMain.User.GetMonths() + Utils.RandomRange(MetaPlayer.CursedCuddlesTimeMonthsMin, MetaPlayer.CursedCuddlesTimeMonthsMax);
                MetaChallengeManager.Instance.Dirty = true;
            }

			MetaPlayerManager.Instance.Dirty = true;
			// save baby
			SaveManager.Instance.SaveWhenAppropriate();
			if (onSuccess != null)
			{
				onSuccess();
			}
			Analytics.TrackEvent("Get Reward", "Success", reward.ID + ":" + reward.Name);
		}
		
		/// <summary>
		/// Unlocks and reveals the item and marks the item manager dirty for saving.
		/// </summary>
		public void UnlockMetaItem(MetaItem item)
		{
			item.Locked = false;
			item.Visible = true;
			MetaItemManager.Instance.Dirty = true;
		}
		
		public static MetaRewardManager Instance
		{
			get
			{
				return _sInstance;
			}
		}

		/// <summary>
		/// Unlike recipes, both Locked and Visible are copied from the stored reward
		/// unconditionally.
		/// </summary>
		protected override bool Patch(MetaReward itemToBeSaved, int oldVersionNumber, MetaReward newData, int newVersionNumber)
		{
			_data.Remove(itemToBeSaved);
			_data.Add(newData);
			newData.Locked = itemToBeSaved.Locked;
			newData.Visible = itemToBeSaved.Visible;
			return true;
		}

		public override string GetFilename()
		{
			return "metaRewards.xml";
		}
	}
}
