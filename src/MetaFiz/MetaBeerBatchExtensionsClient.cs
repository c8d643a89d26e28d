/*
 * Extension methods for MetaBeerBatch that run a batch through its life: eligibility checks for
 * selling and events, brewing setup, per-frame quality rolls while brewing, final yield, quality
 * and cost numbers, then splitting, recycling and gossip. InitializeBatch rolls the batch's
 * possible effects once and stores the triggered ids. UpdateClient then feeds brewing time into
 * RollForQuality, which adds quality to the worker of the current stage. FinalizeBatch uses up any
 * rolls left and applies the stored effects to yield, quality, xp and shelf life. Most mutating
 * methods set MetaBeerBatchManager.Instance.Dirty.
 */
using UnityEngine;

using System;
using System.Linq;
using System.Collections.Generic;
using MetaFiz;
using Talbedex;

namespace MetaFiz
{
	public static class MetaBeerBatchExtensionsClient
	{
		/// <summary>
		/// True only when the batch is waiting for an action or in storage, and its recipe is not
		/// the Fiz recipe.
		/// </summary>
		public static bool CanBeSold(this MetaBeerBatch b)
		{
			// temporary "fix" for fiz appearing in inventory
			return (b.state == EBatchState.PromptForAction || b.state == EBatchState.InStorage) && (b.metaRecipeId != MetaRecipeManager.kFizRecipeId);
		}

		/// <summary>
		/// A batch qualifies when its style matches (a styleRequired of -1 accepts any style) and
		/// it has enough units left. The two named events check only the state, so they skip the
		/// Fiz-recipe exclusion that CanBeSold applies.
		/// </summary>
		public static bool CanBeUsedInEvent(this MetaBeerBatch b, MetaEvent ev)
		{
			if (ev.styleRequired != -1 && b.GetRecipe().styleId != ev.styleRequired)
			{
				return false;
			}

			if (b.unitsRemaining >= ev.unitsRequired)
			{
				if (ev.id == MetaEventManager.kBlauForBlauEventId || ev.id == MetaEventManager.kEdmundsYouthEventId) // fridge or standard event
				{
					return b.state == EBatchState.PromptForAction || b.state == EBatchState.InStorage;
				}
				else
				{
					return b.CanBeSold();
				}
			}

			return false;
		}

		/// <summary>
		/// Counts WaitingToBegin as brewing as well as the four working stages.
		/// </summary>
		public static bool IsBrewing(this MetaBeerBatch b)
		{
			return (b.state == EBatchState.Cleaning) || (b.state == EBatchState.MashingBoiling) || (b.state == EBatchState.Fermenting) || (b.state == EBatchState.WaitingToBegin) || (b.state == EBatchState.Packaging);
		}

		/// <summary>
		/// Each worker slot held by the employee earns a quarter of the batch xp. With xp 40, one
		/// slot gives 10 and two slots give 20.
		/// </summary>
		public static float GetXpForCharacter(this MetaBeerBatch b, int id)
		{			
			float xpForId = 0;
			foreach(BatchWorker bw in b.workers)
			{
				if (bw.metaEmployeeId == id)
					xpForId += b.xp / 4;
			}

			return xpForId;
		}

		/// <summary>
		/// While the batch is brewing, the span runs to the current game month. After that it uses
		/// the stored end month.
		/// </summary>
		public static float GetBrewTimeMonths(this MetaBeerBatch b)
		{
			if ((b.state == EBatchState.Cleaning) || (b.state == EBatchState.WaitingToBegin) || (b.state == EBatchState.Fermenting) || (b.state == EBatchState.MashingBoiling) || (b.state == EBatchState.Packaging))
			{
				return global::FizMain.User.GetMonths() - b.monthsAtBrewStart;
			}
			else
			{
				return b.monthsAtBrewEnd - b.monthsAtBrewStart;
			}
		}

		/// <summary>
		/// An unfinished sale is measured up to the current game month.
		/// </summary>
		public static float GetSaleTimeMonths(this MetaBeerBatch b)
		{
			if (!b.IsDoneForever())
			{
				return global::FizMain.User.GetMonths() - b.monthsAtSaleStart;
			}
			else
			{
				return b.monthsAtSaleEnd - b.monthsAtSaleStart;
			}
		}

		/// <summary>
		/// Both values are cast to int before subtracting, so any fraction is dropped. Units 73 and
		/// remaining 12 give 61.
		/// </summary>
		public static int GetUnitsSold(this MetaBeerBatch b)
		{
			return (int)b.units - (int)b.unitsRemaining;
		}

		/// <summary>
		/// Rebuilds the array with the id appended. Duplicate ids are kept.
		/// </summary>
		public static void AddFlavor(this MetaBeerBatch b, int id)
		{
			List<int> tempList = b.flavors.ToList<int>();
			tempList.Add(id);
			b.flavors = tempList.ToArray();
		}

		/// <summary>
		/// Collects effects from the recipe, its ingredients, the workers' employees and the
		/// equipment used. Unknown ids are skipped, and an effect reached from two sources appears
		/// twice. Entries are ordered by ascending sortOrderZeroIsFirst, and that order sets the
		/// sequence in which InitializeBatch applies them.
		/// </summary>
		public static List<MetaEffect> GetPossibleEffectsSorted(this MetaBeerBatch b)
		{
			List<MetaEffect> allEffects = new List<MetaEffect>();

			foreach(int effectId in b.GetRecipe().inherentEffects)
			{
				MetaEffect effect = MetaEffectManager.Instance.Get(effectId);
				if (effect != null) allEffects.Add(effect);
			}

			foreach(int ingredientId in b.GetRecipe().requiredIngredients)
			{
				MetaItem ingredient = MetaItemManager.Instance.Get(ingredientId);
				if (ingredient == null) continue;
				foreach(int effectId in ingredient.effectIds)
				{
					MetaEffect effect = MetaEffectManager.Instance.Get(effectId);
					if (effect != null) allEffects.Add(effect);
				}
			}

			foreach(BatchWorker bw in b.workers)
			{
				MetaEmployee employee = MetaEmployeeManager.Instance.Get(bw.metaEmployeeId);
				if (employee == null) continue;
				MetaEffect effect = MetaEffectManager.Instance.Get(employee.effectId);
				if (effect == null) continue;
				allEffects.Add(effect);
			}

			foreach(MetaEquipment equipment in b.GetEquipmentList())
			{
				MetaEffect effect = MetaEffectManager.Instance.Get(equipment.effectId);
				if (effect == null) continue;
				allEffects.Add(effect);
			}

			allEffects.Sort((x, y) => x.sortOrderZeroIsFirst.CompareTo(y.sortOrderZeroIsFirst));

			return allEffects;
		}

		/// <summary>
		/// Resolves equipmentUsed ids to definitions and drops ids the manager does not return.
		/// </summary>
		public static List<MetaEquipment> GetEquipmentList(this MetaBeerBatch b)
		{	
			List<MetaEquipment> equipmentList = new List<MetaEquipment>();
			foreach(int equipmentId in b.equipmentUsed)
			{
				MetaEquipment equipment = MetaEquipmentManager.Instance.Get(equipmentId);
				if (equipment != null)
				{
					equipmentList.Add(equipment);
				}
			}

			return equipmentList;
		}

		/// <summary>
		/// Scales each stat, rounds it with Mathf.RoundToInt (which rounds halves to even), then
		/// clamps it to 1..StatRange. Dexterity 7 with factor 1.5 gives 10.5, which becomes 10
		/// before clamping.
		/// </summary>
		static void FactorWorkerAttributes(BatchWorker bw, float factor)
		{
			bw.attributes.dexterity = Mathf.Clamp(Mathf.RoundToInt(bw.attributes.dexterity * factor), 1, MetaEmployeeManager.StatRange);
			bw.attributes.intelligence = Mathf.Clamp(Mathf.RoundToInt(bw.attributes.intelligence * factor), 1, MetaEmployeeManager.StatRange);
			bw.attributes.patience = Mathf.Clamp(Mathf.RoundToInt(bw.attributes.patience * factor), 1, MetaEmployeeManager.StatRange);
		}

		/// <summary>
		/// The batch's workers must be assigned before this runs, because worker employees are a
		/// source of possible effects.
		/// </summary>
		public static void InitializeBatch(this MetaBeerBatch b)
		{
			// base value in real months
			b.totalMonths = MetaBeerBatchManager.kDefaultBrewTimeMonths;
			// The speed multiplier shortens the base brew time. A multiplier of 0.64 turns a base
			// of 1 month into 0.64.
			b.totalMonths *= b.GetCraftSpeedMultiplier();

			// initialize equipmentUsed
			b.equipmentUsed = global::FizMain.User.equipment.ToArray();

			List<int> triggeredEffectsList = new List<int>();
			List<MetaEffect> possibleEffects = b.GetPossibleEffectsSorted();
			foreach(MetaEffect e in possibleEffects)
			{
				// Each possible effect is rolled on its own. A triggered effect's stat factor
				// compounds with any factor applied earlier in sorted order.
				if (UnityEngine.Random.value <= e.chance) 
				{
					triggeredEffectsList.Add(e.id);

					if (!Mathf.Approximately(e.factorEmployeeStats, 1.0f))
					{
						foreach(BatchWorker bw in b.workers)
						{
							FactorWorkerAttributes(bw, e.factorEmployeeStats);
						}
					}

					if (e.addFlavorId != -1)
					{
						b.AddFlavor(e.addFlavorId);
					}
			
					// Brew time factors multiply together, so two triggered effects of 0.5 give a
					// quarter of the time.
					b.totalMonths *= e.factorBrewTime;

					// Only non-negative mouse-chance additions are applied.
					if (e.addChanceToSpawnMice >= 0)
					{
						b.chanceToSpawnMice += e.addChanceToSpawnMice;
					}
				}
			}

			b.triggeredEffectIds = triggeredEffectsList.ToArray();

			// Job times are set last, once totalMonths holds every triggered factor.
			BrewingManager.Instance.SetJobTimes(b);
		}

		/// <summary>
		/// Performs any of the kNumQualityRollsAllowed quality rolls that UpdateClient did not get
		/// to. The stored effects are applied after the base yield and quality are computed.
		/// </summary>
		public static void FinalizeBatch(this MetaBeerBatch b)
		{	
			while (b.numTimesRolledForQuality < MetaBeerBatch.kNumQualityRollsAllowed)
			{
				b.RollForQuality();
			}

			// yield is set and then scaled up by craft points
			b.unitsRemaining = b.units = b.unitsYield = b.GetYield();
			b.xp = 0;

			// when b is in your head in crafting, this monthsAtBrewEnd represents the "would be" end time
			b.monthsAtBrewEnd = global::FizMain.User.GetMonths();

			// finally! now we can calc our costs
			b.CalculateCosts();

			// hardcoded for now
			b.shelfLifeMonths = 2;

			// calculate quality as summation of all worker qualities and any effects
			float totalWorkerQuality = 0;
			foreach(BatchWorker bw in b.workers)
			{
				totalWorkerQuality += bw.quality;
			}

			// Base quality is the sum of the workers' accumulated quality plus the craft bonus.
			b.quality = Mathf.RoundToInt(totalWorkerQuality + b.GetCraftAddedQuality());

			// evaluate possibleEffects (the triggered effects will have been applied already in InitializeBatch)
			float maxQuality = 0;

			// Each effect adds before it multiplies. Quality 20 with addQuality 10 and
			// factorQuality 1.5 gives 45. maxQuality starts at zero and is built only from these
			// effects, so the cap comes entirely from the triggered effects.
			foreach(MetaEffect e in b.triggeredEffectIds.Select(x => MetaEffectManager.Instance.Get(x)))
			{				
				b.unitsYield *= e.factorYield;
				b.units *= e.factorYield;
				b.unitsRemaining *= e.factorYield;
				b.quality += e.addQuality;
				b.quality = Mathf.RoundToInt(b.quality * e.factorQuality);
				b.xp += e.addXp;
				b.xp *= e.factorXp;
				b.shelfLifeMonths *= e.factorShelfLife;
				maxQuality += e.addMaxQualityAllowed;
				maxQuality *= e.factorMaxQualityAllowed;
			}

			// Halves all three unit counts when the player has reduced yield enabled.
			if (global::FizMain.User.reducedYieldEnabled)
			{
				b.unitsYield *= 0.5f;
				b.units *= 0.5f;
				b.unitsRemaining *= 0.5f;
			}

			// Quality is capped at the rounded maximum. The tip is shown two seconds later, except
			// for the tutorial recipe.
			if (b.quality > Mathf.RoundToInt(maxQuality))
			{
				b.quality = Mathf.RoundToInt(maxQuality);
				if (b.GetRecipe().id != MetaRecipeManager.kTutorialRecipeId)
				{
					Utils.CallLater(() => MetaTipManager.Instance.ShowTip("qualityCap"), 2f);
				}
			}

			// Remove decimal
			b.unitsYield = Mathf.RoundToInt(b.unitsYield);
			b.units = Mathf.RoundToInt(b.units);
			// Remaining units are reset to the rounded units, so the rounded yield and units
			// agree.
			b.unitsRemaining = b.units;

			// Special handling for Fiz
			if  (b.metaRecipeId == MetaRecipeManager.kFizRecipeId)
			{
				// The Fiz recipe ignores everything above and gets a fixed quality and a single
				// unit.
				b.quality = 108;
				b.unitsRemaining = b.units = b.unitsYield = 1;
			}

			// Remove decimal
			b.xp = Mathf.RoundToInt(b.xp);
			// Places the finished batch in the holding slot.
			b.storageSlot = MetaBeerBatch.kStorageSlotHolding;

			// The challenge alert is disabled before challenges are evaluated against the finished
			// batch.
			ChallengeAlert.Instance.Enabled = false;

			MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeBeerBatch>(b);
		}

		/// <summary>
		/// Yield grows with the square of craftYield plus one. A craftYield of 3 gives 65 + 16 *
		/// 0.5 = 73.
		/// </summary>
		public static float GetYield(this MetaBeerBatch b)
		{			
			return 65f + ((b.craftYield + 1) * (b.craftYield + 1) * 0.5f);
		}

		/// <summary>
		/// A craftQuality of 3 gives sqrt(8 * 6 + 1) = 7, then (7 - 1) / 2 = 3, and 3 * 3 = 9 added
		/// quality.
		/// </summary>
		public static float GetCraftAddedQuality(this MetaBeerBatch b)
		{
			return (((Mathf.Sqrt((8 * (b.craftQuality / 0.5f)) + 1) - 1) / 2) * b.craftQuality);
		}

		/// <summary>
		/// A craftSpeed of 0 gives 1.0, meaning no speedup. A craftSpeed of 72 gives sqrt(81) = 9,
		/// then (9 - 1) * 0.5 * 9 / 100 = 0.36, so the multiplier is 0.64.
		/// </summary>
		public static float GetCraftSpeedMultiplier(this MetaBeerBatch b)
		{
			return (1.0f - ((Mathf.Sqrt((10 * (b.craftSpeed / 9)) + 1) - 1) * 0.5f * 9.0f / 100.0f));
		}

		/// <summary>
		/// Labor is charged for every staff member, not only the batch's workers, at current salary
		/// times the brew span in months.
		/// </summary>
		public static void CalculateCosts(this MetaBeerBatch b)
		{
			// labor cost
			b.laborCost = 0;
			var months = b.monthsAtBrewEnd - b.monthsAtBrewStart;
			foreach(var c in global::FizMain.staff) {
				b.laborCost += c.metaEmployee.GetCurrentSalary() * months;
			}
			
			// supply cost
			b.supplyCost = b.GetRecipe().GetEstimatedCost();
		}

		/// <summary>
		/// The per-unit cost is supply cost over the original yield, with zero yield guarded.
		/// Supply cost 146 over yield 73 gives 2 per unit. With 30 units remaining and a recycling
		/// factor of 0.5, the value is 30.
		/// </summary>
		public static float GetCurrentRecyclingValue(this MetaBeerBatch b)
		{
            float productCostPerUnit;
            if (b.unitsYield == 0)
                productCostPerUnit = 0;
            else
            {
                // supplyCost is set after production is complete
                productCostPerUnit = b.supplyCost / b.unitsYield;
            }
			return productCostPerUnit * b.unitsRemaining * FizMain.User.recyclingFactor;
		}

		/// <summary>
		/// Refuses the Fiz recipe and logs an error. For any other batch it credits the recycling
		/// value, moves to newState, unlists the batch from its marketplace and saves.
		/// </summary>
		public static void Recycle(this MetaBeerBatch b, EBatchState newState)
        {
            if (b.metaRecipeId == MetaRecipeManager.kFizRecipeId)
            {
                Log.Error("Attempting to recycle Fiz!");
                return;
            }

			// Holding-area membership is read before the state changes, so the brew queue is
			// reprocessed only when this batch occupied it.
			bool wasInHoldingArea = MetaBeerBatchManager.HoldingAreaBatch == b;
			
			b.recyclingRevenue = b.GetCurrentRecyclingValue();
			global::FizMain.User.AddCoins(b.recyclingRevenue);
			b.state = newState;
			MetaBeerBatchManager.Instance.Dirty = true;
			MetaPlayerManager.Instance.Dirty = true;

			if (wasInHoldingArea)
			{
				BrewingManager.Instance.ProcessBrewQueue();
			}

			b.storageSlot = MetaBeerBatch.kStorageSlotNotInStorage;			

			if (b.metaMarketplaceId != -1)
			{
				MarketplaceManager.Instance.RemoveBatchForSale(b.metaMarketplaceId, b);
			}

			SaveManager.Instance.SaveWhenAppropriate();

			// disable phone sales messaging if we are offering the batch
			if (TermsOfSaleMenu.Instance.Batch == b)
			{
				TermsOfSaleMenu.Instance.Batch = null;
				if (UIManager.Instance.CurrentMenu == MarketplaceMenu.Instance)
				{
					MarketplaceMenu.Instance.UpdateBatchInfo();
				}
			}
		}

		/// <summary>
		/// Same as IsBrewing except WaitingToBegin, so no time or quality accrues before work
		/// starts.
		/// </summary>
		public static bool ShouldAddTime(this MetaBeerBatch b)
		{
			return (b.state == EBatchState.Cleaning) || (b.state == EBatchState.Packaging) || (b.state == EBatchState.Fermenting) || (b.state == EBatchState.MashingBoiling);
		}

		/// <summary>
		/// The workers collection is indexed by EBatchStage value, so it must hold one entry per
		/// stage.
		/// </summary>
		public static BatchWorker GetCleaner(this MetaBeerBatch b)
		{
			return b.workers[(int)EBatchStage.CLEAN];
		}

		public static BatchWorker GetMasherBoiler(this MetaBeerBatch b)
		{
			return b.workers[(int)EBatchStage.MASHBOIL];
		}

		public static BatchWorker GetFermenter(this MetaBeerBatch b)
		{
			return b.workers[(int)EBatchStage.FERMENT];
		}

		public static BatchWorker GetPackager(this MetaBeerBatch b)
		{
			return b.workers[(int)EBatchStage.PACKAGE];
		}

		/// <summary>
		/// Copies field by field, not the whole object. The flavors, equipmentUsed and
		/// triggeredEffectIds arrays end up shared by both batches. numTimesRolledForQuality and
		/// gossipCountsByGossipId are not copied.
		/// </summary>
		public static void CopyFrom(this MetaBeerBatch lhs, MetaBeerBatch b)
		{		
			lhs.metaRecipeId = b.metaRecipeId;
			lhs.unitsYield = b.unitsYield;
			lhs.units = b.units;
			lhs.unitsRemaining = b.unitsRemaining;
			lhs.state = b.state;
			lhs.metaMarketplaceId = b.metaMarketplaceId;
            lhs.originalMetaMarketplaceId = b.originalMetaMarketplaceId;
            lhs.salePrice = b.salePrice;
			lhs.salesRevenue = b.salesRevenue;
			lhs.recyclingRevenue = b.recyclingRevenue;
			lhs.comissionCost = b.comissionCost;
			lhs.laborCost = b.laborCost;
			lhs.supplyCost = b.supplyCost;
			lhs.stockFeeCost = b.stockFeeCost;
			lhs.workedTime = b.workedTime;
			lhs.monthsAtBrewStart = b.monthsAtBrewStart;
			lhs.monthsAtBrewEnd = b.monthsAtBrewEnd;
			lhs.monthsAtSaleStart = b.monthsAtSaleStart;
			lhs.monthsAtSaleEnd = b.monthsAtSaleEnd;	
			lhs.workers = b.workers;
			lhs.quality = b.quality;
			lhs.shelfLifeMonths = b.shelfLifeMonths;
			lhs.triggeredEffectIds = b.triggeredEffectIds;

			lhs.equipmentUsed = b.equipmentUsed;
			lhs.numTimesChosenByCustomer = b.numTimesChosenByCustomer;
			lhs.numTimesCouldNotBeAffordedByCustomer = b.numTimesCouldNotBeAffordedByCustomer;
			lhs.numTimesCustomerBoughtNothing = b.numTimesCustomerBoughtNothing;
			lhs.numTimesLostToCompetitor = b.numTimesLostToCompetitor;
			
			lhs.qualityTimeAccumulation = b.qualityTimeAccumulation;

			lhs.xp = b.xp;
			lhs.storageSlot = b.storageSlot;

			lhs.craftQuality = b.craftQuality;
			lhs.craftSpeed = b.craftSpeed;
			lhs.craftYield = b.craftYield;
			lhs.chanceToSpawnMice = b.chanceToSpawnMice;

			lhs.craftQuality = b.craftQuality;
			lhs.craftSpeed = b.craftSpeed;
			lhs.craftYield = b.craftYield;

			lhs.flavors = b.flavors;

			lhs.PlayerCreated = b.PlayerCreated;
			lhs.Name = b.Name;
		}

		/// <summary>
		/// Creates a player batch that copies b, then moves splitQuantity units from b to the copy.
		/// unitsYield is left unchanged on both batches. b.Name must contain '-', or Substring
		/// throws.
		/// </summary>
		public static MetaBeerBatch Split(this MetaBeerBatch b, int splitQuantity)
		{
			// create new batch
			MetaBeerBatch newBatch = MetaBeerBatchManager.Instance.AddNewPlayerItem();
			newBatch.CopyFrom(b);

			// set split info
			string searchPattern = b.Name.Substring(0, b.Name.IndexOf("-"));
			// Matches every player-created batch whose name contains the prefix, not only names
			// that start with it.
			var batchesOfSameName = MetaBeerBatchManager.Instance.Data.Where(x => x.PlayerCreated && x.Name.IndexOf(searchPattern) != -1);

			MetaBeerBatch highestSplitBatch = null;
			char highestSplitNumberFound = '\u0000'; // should be an int for anything but small numbers of splits

			// The new name comes from the highest final character among the matches, compared as a
			// char and incremented by one. Matches "Ale-1" and "Ale-2" give "Ale-3".
			foreach(MetaBeerBatch bpm in batchesOfSameName)
			{
				// parse out the single digit int from the end of the name
				char splitNumber = bpm.Name.ElementAt(bpm.Name.Length - 1);
				if (splitNumber > highestSplitNumberFound)
				{
					highestSplitNumberFound = splitNumber;
					highestSplitBatch = bpm;
				}
			}

			// Failing to find a match only logs an error. The name is then built from the
			// incremented null char.
			if (highestSplitBatch == null)
			{
				Log.Error("Cannot find a batch with name beginning with " + searchPattern);
			}

			highestSplitNumberFound++;
			newBatch.Name = searchPattern + "-" + highestSplitNumberFound;

			// set split amount
			newBatch.units = splitQuantity;
			newBatch.unitsRemaining = splitQuantity;

			b.units = b.units - splitQuantity;
			b.unitsRemaining = b.unitsRemaining - splitQuantity;

			return newBatch;
		}

		/// <summary>
		/// Computes the same next name that Split assigns, without creating a batch or changing any
		/// units.
		/// </summary>
		public static string GetSplitName(this MetaBeerBatch b)
		{
			string searchPattern = b.Name.Substring(0, b.Name.IndexOf("-"));
			var batchesOfSameName = MetaBeerBatchManager.Instance.Data.Where(x => x.PlayerCreated && x.Name.IndexOf(searchPattern) != -1);

			MetaBeerBatch highestSplitBatch = null;
			char highestSplitNumberFound = '\u0000'; // should be an int for anything but small numbers of splits

			foreach(MetaBeerBatch bpm in batchesOfSameName)
			{
				// parse out the single digit int from the end of the name
				char splitNumber = bpm.Name.ElementAt(bpm.Name.Length - 1);
				if (splitNumber > highestSplitNumberFound)
				{
					highestSplitNumberFound = splitNumber;
					highestSplitBatch = bpm;
				}
			}

			if (highestSplitBatch == null)
			{
				Log.Error("Cannot find a batch with name beginning with " + searchPattern);
			}

			highestSplitNumberFound++;
			return searchPattern + "-" + highestSplitNumberFound;
		}

		/// <summary>
		/// Reads Time.deltaTime, so it is meant to be called once per frame. Real seconds are
		/// converted to game months using the player's month length.
		/// </summary>
		public static void UpdateClient(this MetaBeerBatch b)
		{
			if (b.ShouldAddTime())
			{
				float realSecondsPerMonth = global::FizMain.User.monthInSeconds;
				b.workedTime += Time.deltaTime / realSecondsPerMonth;
				b.qualityTimeAccumulation += Time.deltaTime / realSecondsPerMonth;

				// normally 100 * jobTime/ (totalMonths/jobTimes[job]) (b.jobTimes has cleanTime, pkgTime, etc)
				float qualityAddIntervalBaseValue = 25;
				float qualityAddInterval = 0.0f;

				switch(b.state)
				{
					case EBatchState.Cleaning:
					{
						qualityAddInterval = BrewingManager.Instance.cleanTime / qualityAddIntervalBaseValue;
						break;
					}
					case EBatchState.MashingBoiling:
					{
						qualityAddInterval = BrewingManager.Instance.mashBoilTime / qualityAddIntervalBaseValue;
						break;
					}
					case EBatchState.Fermenting:
					{
						qualityAddInterval = BrewingManager.Instance.fermentTime / qualityAddIntervalBaseValue;
						break;
					}
					case EBatchState.Packaging:
					{
						qualityAddInterval = BrewingManager.Instance.packageTime / qualityAddIntervalBaseValue;
						break;
					}
				}

				if (Mathf.Approximately(qualityAddInterval, 0))
				{
					Log.Error("qualityAddInterval is 0!  Forcing it to a reasonable value.");
					qualityAddInterval = 0.06f; // 100 / 25 * 0.04 (0.04 being about a 5 hour work day)
				}

				// A long frame can trigger several rolls, each one spending one interval from the
				// accumulator.
				while (b.qualityTimeAccumulation >= qualityAddInterval && b.numTimesRolledForQuality <= MetaBeerBatch.kNumQualityRollsAllowed)
				{
					b.qualityTimeAccumulation -= qualityAddInterval;
					b.RollForQuality();

					// Mice can spawn only on rolls below 90, once the new-user tutorial is done,
					// and with the batch's mouse chance. The tip waits a second and is shown once
					// per batch, and only while no menu is open.
					if (b.numTimesRolledForQuality < 90 && global::FizMain.User.tutorialStep == ETutorialStep.DoneNewUserTutorial && Utils.RandomValue <= b.chanceToSpawnMice)
					{
						global::FizMain.Instance.CurrentScene.SpawnMouse();
						Utils.CallLater(() => {
							if (UIManager.Instance.CurrentMenu == NoMenu.Instance && !BrewingManager.Instance.miceTipShownThisBatch)
							{
								MetaTipManager.Instance.ShowTip("mice");
								BrewingManager.Instance.miceTipShownThisBatch = true;
							}
						}, 1f);
					}
				}

				MetaBeerBatchManager.Instance.Dirty = true;
			}
		}
		
		/// <summary>
		/// The roll count picks the stage: rolls 1-25 test the cleaner's patience, 26-50 and 51-75
		/// test intelligence plus dexterity against twice the range, and 76-100 test the packager's
		/// dexterity. Past 100, no worker gains quality.
		/// </summary>
		static void RollForQuality(this MetaBeerBatch b)
		{
			// stages
			// 0-25: clean
			// 25-50: masher/boiler
			// 50-75: fermenter
			// 75-100: packager
			b.numTimesRolledForQuality++;
			BatchWorker workerToAddQuality = null;

			if (b.numTimesRolledForQuality <= 25)
			{
				if (UnityEngine.Random.value < BatchWorkerHelper.GetChanceToAddQuality(b.GetCleaner().attributes.patience, MetaEmployeeManager.StatRange))
					workerToAddQuality = b.GetCleaner();
			}
			else if (b.numTimesRolledForQuality <= 50)
			{
				if (UnityEngine.Random.value < BatchWorkerHelper.GetChanceToAddQuality(b.GetMasherBoiler().attributes.intelligence + b.GetMasherBoiler().attributes.dexterity, MetaEmployeeManager.StatRange * 2))
					workerToAddQuality = b.GetMasherBoiler();
			}
			else if (b.numTimesRolledForQuality <= 75)
			{
				if (UnityEngine.Random.value < BatchWorkerHelper.GetChanceToAddQuality(b.GetFermenter().attributes.intelligence + b.GetFermenter().attributes.dexterity, MetaEmployeeManager.StatRange * 2))
					workerToAddQuality = b.GetFermenter();
			}
			else if (b.numTimesRolledForQuality <= 100)
			{
				if (UnityEngine.Random.value < BatchWorkerHelper.GetChanceToAddQuality(b.GetPackager().attributes.dexterity, MetaEmployeeManager.StatRange))
					workerToAddQuality = b.GetPackager();
			}
			if (workerToAddQuality != null)
			{
				// add quality
				int avgStats = Mathf.RoundToInt((workerToAddQuality.attributes.dexterity + workerToAddQuality.attributes.intelligence + workerToAddQuality.attributes.patience) / 3.0f);
				float lowerBound = BatchWorkerHelper.GetQualityAddedLowerBound(avgStats);
				float upperBound = BatchWorkerHelper.GetQualityAddedUpperBound(avgStats);
				float additionalQuality = UnityEngine.Random.Range(lowerBound, upperBound);
				workerToAddQuality.quality += additionalQuality;

				// show floating text
				CharacterBase character = global::FizMain.staff.FirstOrDefault(x => x.metaEmployee.id == workerToAddQuality.metaEmployeeId);
				Vector3 position = character.go.transform.localPosition;
				position.y += 40;
				// Text size scales from 22 to 38 with where the gain falls between the bounds.
				global::FizMain.Instance.floatingTextPool.GetItem().Go(string.Format("+{0:F0}", additionalQuality), position, 240, 50, 22 + ((additionalQuality - lowerBound) / (upperBound - lowerBound) * 16));
			}

			MetaBeerBatchManager.Instance.Dirty = true;
		}

		public static void ShowSalesInfo(this MetaBeerBatch b)
		{
			BatchDetailModal.Instance.Populate(b);
			BatchDetailModal.Instance.ShowSalesInfo();
		}

		/// <summary>
		/// Does nothing while gossip adding is disabled. Otherwise the count for the gossip id goes
		/// up by one.
		/// </summary>
		public static void AddGossip(this MetaBeerBatch b, int gossipId)
		{
			if (MetaGossipManager.Instance.AddGossipEnabled == false)
			{
				return;
			}

			// Batches whose original marketplace is Twelve Bells swap the id for one of two fixed
			// ids, chosen by whether the gossip is positive. Each of those ids is counted once per
			// batch. Other batches get gossip only when a random roll falls within the player's
			// gossip chance.
			if (b.originalMetaMarketplaceId == MetaMarketplaceManager.kTwelveBellsId)
			{
				var gossip = MetaGossipManager.Instance.Get(gossipId);
				if (gossip.positive) 
				{
					gossipId = 21;
				}
				else
				{
					gossipId = 22;
				}

				if (b.gossipCountsByGossipId != null && 
					b.gossipCountsByGossipId.ContainsKey(gossipId))
				{
					// comp batch gossip gets added once. do not add it again.
					return;
				}
			}
			else if (Utils.RandomValue > global::FizMain.User.gossipChance)
				return;

			// The count dictionary is created the first time it is needed.
			if (b.gossipCountsByGossipId == null)
				b.gossipCountsByGossipId = new Dictionary<int, int>();

			if (!b.gossipCountsByGossipId.ContainsKey(gossipId))
				b.gossipCountsByGossipId.Add(gossipId, 0);

			b.gossipCountsByGossipId[gossipId]++;
			
			MetaBeerBatchManager.Instance.Dirty = true;
			MetaBeerBatchManager.Instance.MarkGossipUpdated(b.id, true);
		}
	}
}
