/*
 * Keeps the game's challenge definitions, decides when a player has met one, and carries out the
 * unlock that follows. After loading, PostLoad puts visible challenges first and orders them by
 * sort order. On a data patch, Patch swaps in the new definition and keeps the player's progress.
 * Callers invoke EvaluateChallenges with a challenge subclass and context arguments; it checks
 * each challenge of exactly that type, and Evaluate counts each success. When a challenge unlocks,
 * Evaluate shows messages and alerts, grants the reward, marks the next recommended challenge,
 * saves and logs analytics, then completion challenges are checked again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MetaFiz
{
	public class MetaChallengeManager : MetaManager<MetaChallenge>
	{
		public const int kBlauMovingUpMonthsGreaterThanId = 77;
		public const int kLegendOfFizId = 70;
		public const int kGhostHunterId = 71;
		public const int kGhostlyTearsId = 72;
		public const int kPrideOfTheCityChampionId = 56;
		/// <summary>
		/// Created eagerly when the class is first used; the protected constructor leaves this as
		/// the only instance handed out through Instance.
		/// </summary>
		private static MetaChallengeManager _sInstance = new MetaChallengeManager();
		public static MetaChallengeManager Instance
		{
			get { return _sInstance; }
		}
		
		protected MetaChallengeManager() : 
			base()
		{
		}
		
		#region SaveObject Methods
		/// <summary>
		/// The comparison reverses x and y for Visible, so true sorts before false; ties fall back
		/// to ascending sortOrderZeroIsFirst.
		/// </summary>
		public override bool PostLoad()
		{
			// sort the challenges by visibility and then sort-order, respectively
			_data.Sort(delegate(MetaChallenge x, MetaChallenge y) {
				// sort by visible first
				int value = y.Visible.CompareTo(x.Visible);
				if(value != 0) { return value;}
				
				// sort by sortOrder
				return x.sortOrderZeroIsFirst.CompareTo(y.sortOrderZeroIsFirst);
			});
			
			return base.PostLoad();
		}
		
		/// <summary>
		/// Replaces the saved entry with the newly shipped definition and moves the player's
		/// progress and flags onto it, so a data update keeps the player's state. The new item goes
		/// to the end of the list, not to the old item's position.
		/// </summary>
		protected override bool Patch(MetaChallenge itemToBeSaved, int oldVersionNumber, MetaChallenge newData, int newVersionNumber)
		{
			_data.Remove(itemToBeSaved);
			_data.Add(newData);
			newData.numTimesMet = itemToBeSaved.numTimesMet;
			newData.Locked = itemToBeSaved.Locked;
			newData.secret = itemToBeSaved.secret;
			newData.recommended = itemToBeSaved.recommended;
			newData.Visible = itemToBeSaved.Visible;
			return true;
		}
		
		public override string GetFilename()
		{
			return "metaChallenges.xml";
		}
		public override bool Unload()
		{	
			return base.Unload();
		}
		#endregion
		
		#region challenge progress checking
		/// <summary>
		/// Non-null only while a pass is running and doubles as the re-entry guard for
		/// EvaluateChallenges.
		/// </summary>
		private static Type _evaluatingType;
		private static bool _atLeastOneChallengeCompletedDuringEvaluation = false;
		public void EvaluateChallenges<T>(params object[] list) where T : MetaChallenge
		{
			// avoid recursion!
			// bad things (infinite loops) happen if this method is called by methods inside IsMet
			if(_evaluatingType != null)
			{
				// a different type is being evaluated: try again later
				if(_evaluatingType != typeof(T))
				{
					// A request for another type is deferred and retried later. A request for the
					// same type that arrives mid-pass is dropped, because that pass is already
					// checking every challenge of that type.
					Talbedex.Utils.CallLater(() => { this.EvaluateChallenges<T>(list); });
				}
				return;
			}
			_evaluatingType = typeof(T);
			
			_atLeastOneChallengeCompletedDuringEvaluation = false;
			for(int i = 0; i < _data.Count; i++)
			{
				MetaChallenge c = _data[i];
					// Exact type match, so a challenge whose class only derives from T is not
					// checked in this pass.
					if(c.GetType() != typeof(T))
						continue;
				
					if(Evaluate(c, list))
						_atLeastOneChallengeCompletedDuringEvaluation = true;
			}
			// The guard is cleared before the completion pass below; otherwise that call would hit
			// the guard and be deferred instead of running now.
			_evaluatingType = null;
			
			// if we unlocked a challenge during evaluation of any challenge type,
			// there's a good chance the user has met a completed challenge.  test for it;
			if(_atLeastOneChallengeCompletedDuringEvaluation)
				EvaluateChallenges<MetaChallengeCompletion>();
		}
		
		/// <summary>
		/// Meets the challenge if requirements are met
		/// </summary>
		private bool Evaluate(MetaChallenge node, params object[] list)
		{
			if(node == null)
				return false;
			
			// numTimesRequired of -1 marks a repeatable challenge, which is checked even after it
			// is unlocked and re-runs the whole unlock path each time it is met.
			if( (node.Locked || node.numTimesRequired == -1) && // challenge is locked or is able to be met multiple times and
				IsMet(node, list))								// challenge meets its requirements
			{
				node.numTimesMet += 1;
				
				// With numTimesRequired 3, the first two successful checks only raise numTimesMet
				// to 1 and 2; the third reaches 3 and unlocks.
				if(node.numTimesRequired == -1 || node.numTimesMet >= node.numTimesRequired ) {
					// challenge is unlocked!
					node.Locked = false;
					node.secret = false;
					bool wasRecommended = node.recommended;	// save
					node.recommended = false;
					// Banners stay off until EnableNotifications runs at the end of whichever
					// message or alert path is taken below.
					NotificationBanner.Instance.Enabled = false;
					
					if(node.Visible)
					{
						// show banner notification
						if(node.showAlertAfterMessages && node.successMessages.Length > 0
						&& !string.IsNullOrEmpty(node.successMessages[0]))
						{
							ChallengeAlert.Instance.Enabled = false; // manually enable after messages!
							// Messages come first here; the alert is shown only in the callback,
							// after notifications are turned back on.
							EventManager.Instance.ShowMessages(node, node.successMessages, () => {
								EnableNotifications();
								ChallengeAlert.Instance.Show(node);
							});
						}
						else
						{
							ChallengeAlert.Instance.Show(node, () => {
								// after the alert is shown, if there's a success message, show it.  If not, enable notifications
								if(node.successMessages.Length > 0
								&& !string.IsNullOrEmpty(node.successMessages[0]))
								{
									ChallengeAlert.Instance.Enabled = false; // manually enable after messages!
									EventManager.Instance.ShowMessages(node, node.successMessages, EnableNotifications);
								}
								else
								{
									// With no messages, notifications come back only once the
									// alert queue has drained.
									ChallengeAlert.Instance.AddOnQueueEmpty(EnableNotifications);
								}
							});
						}
					}
					// not visible by User, so bypass notifications
					else
					{
						// no notifications
						if(node.successMessages.Length > 0
						&& !string.IsNullOrEmpty(node.successMessages[0]))
						{
							ChallengeAlert.Instance.Enabled = false; // manually enable after messages!
							EventManager.Instance.ShowMessages(node, node.successMessages, EnableNotifications);
						}
						else
							ChallengeAlert.Instance.AddOnQueueEmpty(EnableNotifications);
					}

					
					if(node.GetReward() != null)
						MetaRewardManager.Instance.GetReward(node.GetReward());
					
					// refresh the challenges menu if it is open
					if(UIManager.Instance.CurrentMenu == ChallengesMenu.Instance)
						ChallengesMenu.Instance.UpdateListItems();
					
					// recommended next node
					if(wasRecommended)
					{
						// Recommendation passes to the challenge returned by GetNext, which is
						// then shown in an alert.
						MetaChallenge next = node.GetNext();
						if(next != null)
						{
							next.recommended = true;
							ChallengeAlert.Instance.Show(next);
						}
					}
					
					// The manager is marked dirty so the changed progress and flags are included
					// when the save runs.
					Instance.Dirty = true;
					Talbedex.SaveManager.Instance.SaveWhenAppropriate();
					Talbedex.Analytics.TrackEvent("Gameplay", "Challenge Unlocked", node.Name);
					Talbedex.Analytics.TrackEvent(
						"Gameplay Standings",
						string.Format("Challenge Unlocked: {0}", node.Name),
						FizMain.User.GetGameplayStandingsString());
					return true;
				}
			}
			return false;
		}
		
		private void EnableNotifications()
		{
			ChallengeAlert.Instance.Enabled = true;
			NotificationBanner.Instance.Enabled = true;
		}
		
		/// <summary>
		/// Dispatch uses the exact runtime type, so a subclass of any listed type lands in the
		/// error branch and is never met.
		/// </summary>
		private bool IsMet(MetaChallenge c, params object[] list)
		{
			if(c.GetType() == typeof(MetaChallengeBeerBatch))
				return IsBeerBatchChallengeMet(c as MetaChallengeBeerBatch, list);
			else if(c.GetType() == typeof(MetaChallengeCompletion))
				return IsCompletionChallengeMet(c as MetaChallengeCompletion, list);
			else if(c.GetType() == typeof(MetaChallengeCurrency))
				return IsCurrencyChallengeMet(c as MetaChallengeCurrency, list);
			else if(c.GetType() == typeof(MetaChallengeEmployee))
				return IsEmployeeChallengeMet(c as MetaChallengeEmployee, list);
			else if(c.GetType() == typeof(MetaChallengeMarketplace))
				return IsMarketplaceChallengeMet(c as MetaChallengeMarketplace, list);
			else if(c.GetType() == typeof(MetaChallengeMisc))
				return IsMiscChallengeMet(c as MetaChallengeMisc, list);
			else if(c.GetType() == typeof(MetaChallengeRecipe))
				return IsRecipeChallengeMet(c as MetaChallengeRecipe, list);
			else if(c.GetType() == typeof(MetaChallengeSale))
				return IsSaleChallengeMet(c as MetaChallengeSale, list);
			
			Talbedex.Log.Error(string.Format("Unknown challenge type {0} (id {1}) can never be met!", c.GetType().FullName, c.id));
			return false;
		}
		
		/// <summary>
		/// Expects a batch in the first argument; a limit of -1 in any field means that check is
		/// skipped.
		/// </summary>
		private bool IsBeerBatchChallengeMet(MetaChallengeBeerBatch c, object[] list)
		{
			MetaBeerBatch beerBatch = list[0] as MetaBeerBatch;
			if(beerBatch == null)
				return false;
			
			if( c.isRecipeId != -1 &&
			   beerBatch.GetRecipe().id != c.isRecipeId)
				return false;
			
			if( c.batchQualityGreaterThanOrEqualTo != -1 &&
			   beerBatch.quality < c.batchQualityGreaterThanOrEqualTo)
				return false;
			
			if( c.batchYieldGreaterThanOrEqualTo != -1 &&
			   beerBatch.unitsYield < c.batchYieldGreaterThanOrEqualTo)
				return false;
			
			// Counts every stored batch whose name ends in 'A', not only the batch passed in.
			if(c.totalBatchesBrewedGreaterThanOrEqualTo != -1)
			{
				// count the batches whose name ends in 'A'
				int multiBatches = MetaBeerBatchManager.Instance.Data
					.Where(x => x.Name[x.Name.Length-1] == 'A')
					.Count();
				
				if(multiBatches < c.totalBatchesBrewedGreaterThanOrEqualTo)
					return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Met when every listed challenge is unlocked and every listed event has maxed wins; ids
		/// that resolve to nothing do not block, and empty lists pass.
		/// </summary>
		private bool IsCompletionChallengeMet(MetaChallengeCompletion c, object[] list)
		{
			foreach(int challengeId in c.challengesUnlocked)
			{
				if(Instance.Get(challengeId) != null &&
				   Instance.Get(challengeId).Locked)
					return false;
			}
			
			foreach(int eventId in c.eventsCompleted)
			{
				if( MetaEventManager.Instance.Get(eventId) != null &&
				   !MetaEventManager.Instance.Get(eventId).WinsMaxed())
					return false;
			}
			
			return true;
		}
		
		private bool IsCurrencyChallengeMet(MetaChallengeCurrency c, object[] list)
		{
			if(list.Length < 1)
				return false;
			
			MetaPlayer user = list[0] as MetaPlayer;
			if(user == null)
				return false;
			
			// Both bounds are inclusive: with limits 100 and 500, a balance of 300 passes, 99 or
			// 501 fails.
			if( c.softCashGreaterThanOrEqualTo != -1 &&
			   user.softCash < c.softCashGreaterThanOrEqualTo)
				return false;
			
			if( c.softCashLessThanOrEqualTo != -1 &&
			   user.softCash > c.softCashLessThanOrEqualTo)
				return false;
			
			return true;
		}
		
		private bool IsEmployeeChallengeMet(MetaChallengeEmployee c, object[] list)
		{
			MetaPlayer user = list[0] as MetaPlayer;
			if(user == null)
				return false;
			
			if( c.numHiresIsGreaterThanOrEqualTo != -1 &&
			   user.numHires < c.numHiresIsGreaterThanOrEqualTo)
				return false;
			
			if(c.numEmployeesHireableIsGreaterThanOrEqualTo != -1)
			{
				int count = 0;
				
				// Only visible employees with copiedFromId of -1 are counted, with the two named
				// ids excluded.
				foreach(MetaEmployee employee in MetaEmployeeManager.Instance.Data
					.Where(x => x.Visible && x.copiedFromId == -1))
				{
					if(employee.id == MetaEmployeeManager.kDrBootsId || employee.id == MetaEmployeeManager.kTapperId)
						continue; // these employees are not counted
					else
						count++;
				}
				
				if(count < c.numEmployeesHireableIsGreaterThanOrEqualTo)
					return false;
			}
			
			return true;
		}
		
		private bool IsMarketplaceChallengeMet(MetaChallengeMarketplace c, object[] list)
		{
			// count number of marketplaces
			int m = 0;
			// jacqueline is a special snowflake
			if(!MetaMarketplaceManager.Instance.Get(32).Locked)
				m++;
			// so is mina
			if(!MetaMarketplaceManager.Instance.Get(48).Locked)
				m++;
			
			foreach(MetaMarketplace mi in MetaMarketplaceManager.Instance.Data)
			{
				// Counts unlocked marketplaces with no parent, leaving out the one named by
				// kBackersBarId.
				if(!mi.Locked && mi.id != MetaMarketplaceManager.kBackersBarId && mi.parentMarketplaceId == -1)
					m++;
			}
			
			if( c.numMarketplacesUnlockedGreaterThanOrEqualTo != -1 &&
			   m < c.numMarketplacesUnlockedGreaterThanOrEqualTo)
				return false;
			
			// An id that resolves to no marketplace does not block the challenge.
			if( c.marketplaceIdIsUnlocked != -1 &&
			   MetaMarketplaceManager.Instance.Get(c.marketplaceIdIsUnlocked) != null &&
			   MetaMarketplaceManager.Instance.Get(c.marketplaceIdIsUnlocked).Locked)
				return false;
			
			return true;
		}
		
		private bool IsMiscChallengeMet(MetaChallengeMisc c, object[] list)
		{
			// Requires exactly one argument, the player.
			if(list.Length != 1)
			{
				Talbedex.Log.Error("Trying to test IsMet on a MetaChallengeMisc with no arguments passed.");
				return false;
			}
			
			MetaPlayer player = list[0] as MetaPlayer;
			if(player == null)
				return false;
			
			// Equipment listed as visible in this reward is excluded from the unlocked-equipment
			// count below, as is television equipment.
			MetaReward rewardWithEdmundsEquipment = MetaRewardManager.Instance.Get(MetaRewardManager.kEdmundsLifeRewardId);
			
			if( c.numEquipmentUnlockedGreaterThanOrEqualTo != -1 &&
			   MetaEquipmentManager.Instance.Data
					.Where(x => !x.Locked && x.type != EWorkStation.Tv &&
							    !rewardWithEdmundsEquipment.equipmentsVisible.Contains(x.id))
					.Count() < c.numEquipmentUnlockedGreaterThanOrEqualTo)
				return false;
			
			// NotBegun serves as the "no requirement" value for the tutorial step.
			if(c.tutorialStepEqualTo != ETutorialStep.NotBegun && 
			   player.tutorialStep != c.tutorialStepEqualTo)
				return false;
			
			// Uses a strict less-than, so a player whose months equal the value passes; 0 or below
			// skips the check.
			if(c.monthsIsGreaterThan > 0 &&
			   player.GetMonths() < c.monthsIsGreaterThan)
				return false;
			
			if(c.numStorageSlotsGreaterThanOrEqualTo != -1 && 
			   player.storageSlots < c.numStorageSlotsGreaterThanOrEqualTo)
				return false;
			
			if(c.endGameWithHalfYield)
			{
				// reduced yield must be enabled and the final event's wins maxed
				if( !player.reducedYieldEnabled ||
				   !MetaEventManager.Instance.Get(MetaEventManager.kAllGrownUprumEventId).WinsMaxed() )
					return false;
			}
			
			return true;
		}
		
		private bool IsRecipeChallengeMet(MetaChallengeRecipe c, object[] list)
		{
			if(c.numRecipesUnlockedGreaterThanOrEqualTo != -1)
			{
				// Player-created recipes are excluded from the count.
				if(MetaRecipeManager.Instance.Data
						.Where(x => !x.Locked && !x.PlayerCreated)
						.Count() < c.numRecipesUnlockedGreaterThanOrEqualTo)
					return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Builds up to four batch filters that start as always-true and are narrowed only when the
		/// matching field is not -1, then sums units and profit over every batch passing all four.
		/// </summary>
		private bool IsSaleChallengeMet(MetaChallengeSale c, object[] list)
		{	
			// challenges with additional options
			Func<MetaBeerBatch, bool> condition1 = delegate(MetaBeerBatch batch) { return true;};
			
			if(c.batchStyleIsEqualTo != -1)
				condition1 = delegate(MetaBeerBatch batch) {return batch.GetRecipe().styleId == c.batchStyleIsEqualTo;};
			
			Func<MetaBeerBatch, bool> condition2 = delegate(MetaBeerBatch batch) { return true;};
			// A batch brewed from a copy of the recipe also matches.
			if(c.batchRecipeIdIsEqualTo != -1)
				condition2 = delegate(MetaBeerBatch batch) {return batch.GetRecipe().id == c.batchRecipeIdIsEqualTo || batch.GetRecipe().copiedFromId == c.batchRecipeIdIsEqualTo;};
			
			Func<MetaBeerBatch, bool> condition3 = delegate(MetaBeerBatch batch) { return true;};
			// A batch sold at a child marketplace whose parent is the target also counts.
			if(c.atSpecificMarketplaceId != -1)
				condition3 = delegate(MetaBeerBatch batch) {return batch.metaMarketplaceId == c.atSpecificMarketplaceId ||
 					 (MetaMarketplaceManager.Instance.Get(batch.metaMarketplaceId) != null && MetaMarketplaceManager.Instance.Get(batch.metaMarketplaceId).parentMarketplaceId == c.atSpecificMarketplaceId);};
			
			Func<MetaBeerBatch, bool> condition4 = delegate(MetaBeerBatch batch) {return true;};
			if(c.batchContainsFlavorIdEqualTo != -1)
				condition4 = delegate(MetaBeerBatch batch) {return batch.flavors.Any(x => x == c.batchContainsFlavorIdEqualTo);};
			
			// calculate
			int unitsSold = 0;
			float profits = 0;
			foreach(MetaBeerBatch batch in MetaBeerBatchManager.Instance.Data.Where(x => condition1(x) && condition2(x) && condition3(x) && condition4(x)))
			{
				unitsSold += batch.GetUnitsSold();
				profits += batch.GetProfit();
			}
			
			if(c.sumUnitsSoldInAllBatchesIsGreaterThanOrEqualTo != -1 &&
			   unitsSold < c.sumUnitsSoldInAllBatchesIsGreaterThanOrEqualTo)
				return false;
			
			// Profit is summed as a float and compared against the limit, so fractional totals
			// count toward it.
			if(c.sumProfitInAllBatchesIsGreaterThanOrEqualTo != -1 &&
			   profits < c.sumProfitInAllBatchesIsGreaterThanOrEqualTo)
				return false;
			
			return true;
		}
		#endregion
		
	}
}
