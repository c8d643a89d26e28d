/*
 * Scores beer batches for one customer and decides what, if anything, that customer buys at a
 * marketplace. Shop calls EvaluateBatch on every batch that still has units, keeps the
 * highest-scoring one, then asks EvaluateCompetitors whether a randomly rolled competitor batch
 * beats that score. Only when no competitor wins and the batch was affordable and acceptable in
 * style does Purchase spend budget and thirst. EvaluateBatch writes the static playerBest fields
 * and playerMatchedStyle, which EvaluateCompetitors reads, so it must run first, and these statics
 * are shared by every customer. A score is a batch's quality adjusted by style, flavor and markup
 * terms, most of them scaled by the marketplace's bonus coefficient.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Talbedex;

namespace MetaFiz
{
	[Serializable]
	public class MetaCustomer : Meta
	{
		/// <summary>
		/// Thirst removed per unit bought in Purchase.
		/// </summary>
		const float kThirstQuenchedPerUnit = 5;
		const int kTwelveBellsKolshRecipeId = 97;
		const int kTwelveBellsMarketplaceId = 22;

		public MetaTasteProfile tasteProfile { get; set; }
		public int budget { get; set; }
		public float thirst { get; set; }
		public float priceSensitivity { get; set; }

		/// <summary>
		/// Static, so shared across all customers; EvaluateBatch overwrites them and
		/// EvaluateCompetitors reads them for the batch it last scored.
		/// </summary>
		public static float playerBestMarkup;
		public static MetaBeerBatch playerBestBatch;
		public static float playerBestMarkupPenalty;

		/// <summary>
		/// A batch in the customer's preferred style lets them spend budget plus the profile's
		/// addedBudget; any other style only the base budget.
		/// </summary>
		public int GetAdjustedBudget(MetaBeerBatch batch)
		{
			if (batch.GetRecipe().styleId == tasteProfile.styleId)
			{
				return budget + tasteProfile.addedBudget;
			}
			return budget;
		}

		//returns false if no batch at the marketplace had any units left for sale
		public bool Shop(MetaMarketplace market)
		{
			// Returns false only when no batch has units remaining, including a marketplace with
			// no batches at all; otherwise true, whether or not anything was bought.
			MetaGossipManager.Instance.AddGossipEnabled = true;

			float highestScore = float.MinValue;
			MetaBeerBatch metaBatchChosen = null;
			bool couldnOtAfford = false;
			bool refusedDueToStyle = false;
			// Stays true only if every batch was skipped for having no units left.
			bool refusedAllDueToOtherThings = true;
			foreach (MetaBeerBatch metaBatch in market.GetBatchesForSale()) 
			{
				if (metaBatch.unitsRemaining <= 0) { continue; }

				refusedAllDueToOtherThings = false;
				bool wasCouldntAfford = false;
				bool wasRefusedDueToStyle = false;
				float score = EvaluateBatch(metaBatch, market, ref wasCouldntAfford, ref wasRefusedDueToStyle);
				if (wasRefusedDueToStyle)
				{
					metaBatch.AddGossip(0);
				}
				// Unaffordable or style-refused batches get float.MinValue, so they are chosen
				// only when no acceptable batch exists; the first batch seen is always taken, and
				// ties never replace it.
				if (wasCouldntAfford || wasRefusedDueToStyle)
				{
					score = float.MinValue;
				}
				if (score > highestScore || metaBatchChosen == null)
				{
					highestScore = score;
					metaBatchChosen = metaBatch;
					couldnOtAfford = wasCouldntAfford;
					refusedDueToStyle = wasRefusedDueToStyle;
				}
			}
			// Every batch other than the chosen one, sold-out ones included, counts as lost to a
			// competitor.
			foreach (MetaBeerBatch metaBatch in market.GetBatchesForSale())
			{
				if (metaBatchChosen != null && metaBatch.id != metaBatchChosen.id)
				{
					metaBatch.numTimesLostToCompetitor += 1;
					metaBatch.AddGossip(1);
					MetaBeerBatchManager.Instance.Dirty = true;
				}
			}
			if (refusedAllDueToOtherThings)
			{
				return false;
			}
			// Turns the gossip flag off before competitors are evaluated when the best option was
			// unaffordable.
			if (couldnOtAfford)
			{
				metaBatchChosen.numTimesCouldNotBeAffordedByCustomer += 1;
				MetaBeerBatchManager.Instance.Dirty = true;
				MetaGossipManager.Instance.AddGossipEnabled = false;
			}
			// highestScore is float.MinValue when the chosen batch was refused, so any competitor
			// with a finite score beats it.
			MarketplaceCompetitorBatch comp = EvaluateCompetitors(market, highestScore);
			if (comp == null)
			{
				if (!couldnOtAfford)
				{
					if (refusedDueToStyle)
					{
						metaBatchChosen.numTimesCustomerBoughtNothing += 1;
					}
					else
					{
						if (metaBatchChosen.metaRecipeId == kTwelveBellsKolshRecipeId)
						{
							metaBatchChosen.AddGossip(2);
						}
						else
						{
							metaBatchChosen.AddGossip(3);
						}
						metaBatchChosen.numTimesChosenByCustomer += 1;
						Purchase(metaBatchChosen, highestScore, market);
						MetaBeerBatchManager.Instance.Dirty = true;
					}
				}
			}
			else
			{
				// An unaffordable batch is not counted as lost, since the customer could not have
				// bought it anyway.
				if (!couldnOtAfford)
				{
					metaBatchChosen.numTimesLostToCompetitor += 1;
				}
				MetaBeerBatchManager.Instance.Dirty = true;
			}
			return true;
		}

		public static bool playerMatchedStyle = false;
		//Returns the score
		public float EvaluateBatch(MetaBeerBatch batch, MetaMarketplace market, ref bool couldNotAfford, ref bool refusedDueToStyle)
		{
			// Returns 0 and leaves the statics untouched on any early rejection; only a batch that
			// passes every filter gets a real score and is recorded as the player's best.
			float totalRawScore = 0f;
			float score = float.MinValue;
			if (playerBestBatch == null)
			{
				playerBestBatch = batch;
			}

			// Uses the style-adjusted budget, so a matching style can make a pricier batch
			// affordable.
			if (batch.salePrice > GetAdjustedBudget(batch))
			{
				couldNotAfford = true;
				batch.AddGossip(4);
				return 0;
			}
			if (tasteProfile == null)
			{
				Log.Error("profile is null for customer shopping for batch " + batch.Name);
			}
			totalRawScore = 0;

			// Each required flavor must be matched by a separate entry in the batch, because
			// List.Remove deletes one occurrence at a time; required [4,4] needs flavor 4 twice.
			if (tasteProfile.requiredFlavors.Length > 0)
			{
				List<int> requiredFlavorsCopy = tasteProfile.requiredFlavors.ToList();
				foreach (int flavorId in batch.flavors)
				{
					requiredFlavorsCopy.Remove(flavorId);
				}
				if (requiredFlavorsCopy.Count > 0)
				{
					batch.AddGossip(5);
					return 0;
				}
			}
			if (tasteProfile.forbiddenFlavors.Length > 0)
			{
				foreach (int flavorId in tasteProfile.forbiddenFlavors)
				{
					if (batch.flavors.Contains(flavorId))
					{
						batch.AddGossip(6);
						return 0;
					}
				}
			}
			// Quality is the base score; falling below the market's competition minimum only adds
			// gossip and does not reject the batch.
			totalRawScore = batch.quality;
			if (market != null && totalRawScore < market.competitionScoreMin)
			{
				batch.AddGossip(7);
			}
			if (tasteProfile.styleId == batch.GetRecipe().styleId)
			{
				totalRawScore += GetStyleMatchBonus(market);
			}
			else
			{
				// A profile that requires its style rejects any other style outright; otherwise
				// the mismatch is only a penalty.
				if (tasteProfile.requiresStyleToMatch)
				{
					refusedDueToStyle = true;
					return 0;
				}
				//The customer doesn't need this style but might be interested in buying from you.
				totalRawScore -= GetStyleMismatchPenalty(market);
			}
			// Counts matches by removing each desired flavor once from a copy: batch [3,3,7] with
			// desired [3,7] leaves [3], so num is 2 and the bonus is applied twice.
			List<int> adjFlavors = batch.flavors.ToList();
			foreach (int flavor in tasteProfile.desiredFlavors)
			{
				adjFlavors.Remove(flavor);
			}
			int num = batch.flavors.Length - adjFlavors.Count;
			if (num > 0)
			{
				totalRawScore += GetFlavorMatchBonus(market) * num;
			}
			adjFlavors = batch.flavors.ToList();
			foreach (int flavor in tasteProfile.dislikedFlavors)
			{
				adjFlavors.Remove(flavor);
			}
			num = batch.flavors.Length - adjFlavors.Count;
			if (num > 0)
			{
				totalRawScore -= GetDislikedFlavorMatchPenalty(market) * num;
			}
            
			// Markup is sale price over cost per unit, with commission excluded: price 10, total
			// cost 500, commission 100, 50 units gives 10 / 8 = 1.25.
			float costAfterCommission = (batch.GetTotalCost() - batch.comissionCost);
			float markup = batch.salePrice / (costAfterCommission / batch.units);
			var adjMarkup = markup; 
			// adjMarkup comes back clamped, and that clamped value is what gets stored in
			// playerBestMarkup.
			float penalty = GetMarkupPenalty(market, batch.quality, ref adjMarkup);
            totalRawScore -= penalty;
			
			// A large fixed bonus for a batch whose style equals the user's twelveBellsKeyStyleId,
			// only in the marketplace with that id.
			if (market != null && market.id == kTwelveBellsMarketplaceId &&  batch.GetRecipe().styleId == FizMain.User.twelveBellsKeyStyleId)
			{
				totalRawScore += 99999.9f;
			}

			// score starts at float.MinValue, so any finite total takes this branch and records
			// this batch in the shared statics.
			if (totalRawScore > score)
			{
				playerBestBatch = batch;
				score = totalRawScore;
				playerBestMarkup = adjMarkup;
				playerBestMarkupPenalty = penalty;
				playerMatchedStyle = tasteProfile.styleId == batch.GetRecipe().styleId;
			}
            return score;
		}

		/// <summary>
		/// Returns the first competitor whose rolled score beats scoreToBeat, with gossip on the
		/// player's best batch explaining why, or null when none does or the marketplace lists no
		/// competitors.
		/// </summary>
		MarketplaceCompetitorBatch EvaluateCompetitors(MetaMarketplace market, float scoreToBeat)
		{
			MarketplaceCompetitorBatch comp = null;

			if (market.competitiveBatches.Length == 0)
			{
				return comp;
			}
			float rawScore = 0f;
			float highestScore = float.MinValue;
			float highestScorePenalty = float.MinValue;
			bool matchedStyleOnCompetitor = false;
			foreach (MarketplaceCompetitorBatch competitionBatch in market.competitiveBatches)
			{
				// Quality is rolled fresh on every call, so the same competitor can win one
				// customer and lose the next.
				float quality = Utils.RandomRange(competitionBatch.qualityRangeMin, competitionBatch.qualityRangeMax);

				rawScore = quality;

				// Checked before style terms: the competitor's bare quality already beats the
				// player, and gossip 8 is added when a style match would have closed the gap.
				if (rawScore > scoreToBeat)
				{
					if (!playerMatchedStyle)
					{
						float stylePenalty = GetStyleMatchBonus(market);
						if (stylePenalty + scoreToBeat > rawScore)
						{
							playerBestBatch.AddGossip(8);
						}
					}
				}
				if (tasteProfile.styleId == competitionBatch.styleId)
				{
					rawScore += GetStyleMatchBonus(market);
				}
				else
				{
					rawScore -= GetStyleMismatchPenalty(market);
				}
				
                // The market's pivot addition is added before the penalty is computed, and the
                // penalty call clamps compMarkup in place.
                float compMarkup = competitionBatch.markup + market.markupBonusPivotAddition;
				float compPenalty = GetMarkupPenalty(market, quality, ref compMarkup);
                rawScore -= compPenalty;

                if (rawScore > highestScore)
				{
					highestScore = rawScore;
					highestScorePenalty = compPenalty;
					matchedStyleOnCompetitor = tasteProfile.styleId == competitionBatch.styleId;
				}
				if (rawScore > scoreToBeat)
				{
					// Adding the penalties back compares the scores before markup: true means the
					// competitor won only on price.
					if (rawScore + compPenalty < scoreToBeat + playerBestMarkupPenalty)
					{
						if (compMarkup > playerBestMarkup)
						{
							if (playerMatchedStyle)
							{
								playerBestBatch.AddGossip(9);
							}
							else
							{
								playerBestBatch.AddGossip(10);
							}
						}
						else if (playerMatchedStyle)
						{
							playerBestBatch.AddGossip(11);
						}
						else if (scoreToBeat + GetStyleMatchBonus(market) > rawScore)
						{
							playerBestBatch.AddGossip(12);
						}
						else
						{
							playerBestBatch.AddGossip(13);
						}
					}
					else if (playerMatchedStyle)
					{
						if (tasteProfile.styleId == competitionBatch.styleId)
						{
							playerBestBatch.AddGossip(14);
						}
						else
						{
							playerBestBatch.AddGossip(15);
						}
					}
					else if (matchedStyleOnCompetitor)
					{
						if ((highestScore - GetStyleMatchBonus(market)) <= scoreToBeat)
						{
							playerBestBatch.AddGossip(16);
						}
						else if (quality > playerBestBatch.quality)
						{
							playerBestBatch.AddGossip(17);
						}
						else
						{
							playerBestBatch.AddGossip(12);
						}
					}
					else
					{
						playerBestBatch.AddGossip(15);
					}
					// Stops at the first winner, so later competitors are not rolled.
					return competitionBatch;
				}
			}
			// No competitor won; compares pre-markup scores of the best competitor and the player
			// to pick a gossip code, skipping the kTwelveBellsKolshRecipeId recipe.
			if (highestScore + highestScorePenalty > scoreToBeat + playerBestMarkupPenalty)
			{
				if (playerMatchedStyle == matchedStyleOnCompetitor && playerBestBatch.metaRecipeId != kTwelveBellsKolshRecipeId)
				{
					playerBestBatch.AddGossip(18);
				}
			}
			else if (playerMatchedStyle == matchedStyleOnCompetitor)
			{
				if (playerBestBatch.metaRecipeId != kTwelveBellsKolshRecipeId)
				{
					playerBestBatch.AddGossip(19);
				}
			}else if(playerMatchedStyle && playerBestBatch.metaRecipeId != kTwelveBellsKolshRecipeId)
			{
				playerBestBatch.AddGossip(20);
			}
			return comp;
		}

        const float kStyleMismatchPenalty = 0.65f;
        
		/// <summary>
		/// With no market the penalty is 0 and markup is left unclamped. Otherwise markup is
		/// clamped to the formula range shifted by the market's pivot addition, and the penalty is
		/// coefficient × (markup − pivot + addition) × factor × priceSensitivity. With coefficient
		/// 1, pivot 1.5, addition 0, factor 2 and sensitivity 1, markup 1.25 gives −0.5, which
		/// raises the score when subtracted.
		/// </summary>
		private float GetMarkupPenalty(MetaMarketplace market, float quality, ref float markup)
		{
			if (market == null)
			{
				return 0;
			}
			markup = Utils.Clamp(
                markup, 
                FizMain.Instance.batchSaleFormulae.markupMin + market.markupBonusPivotAddition,
				FizMain.Instance.batchSaleFormulae.markupMax + market.markupBonusPivotAddition
            );
            var markupDelta = (markup - FizMain.Instance.batchSaleFormulae.markupPenaltyPivot + market.markupBonusPivotAddition);
			return market.GetBonusCoefficient() * markupDelta * FizMain.Instance.batchSaleFormulae.markupPenaltyFactor * priceSensitivity;
		}

		/// <summary>
		/// Fixed 0.65 scaled by the market coefficient; 0 when there is no market.
		/// </summary>
		public float GetStyleMismatchPenalty(MetaMarketplace market)
		{
			if (market == null)
			{
				return 0;
			}
            return market.GetBonusCoefficient () * kStyleMismatchPenalty;
		}

		public float GetStyleMatchBonus(MetaMarketplace market)
		{
			if (market == null)
			{
				return 0;
			}
			return market.GetBonusCoefficient () * FizMain.Instance.batchSaleFormulae.styleMatchBonusFactor;
		}

		public float GetFlavorMatchBonus(MetaMarketplace market)
		{
			return market.GetBonusCoefficient() * FizMain.Instance.batchSaleFormulae.desiredFlavorBonusFactor;
		}

		public float GetDislikedFlavorMatchPenalty(MetaMarketplace market)
		{
			return market.GetBonusCoefficient() * FizMain.Instance.batchSaleFormulae.dislikedFlavorPenaltyFactor;
		}

		/// <summary>
		/// Buys one unit at a time while the customer is still thirsty, units remain and the
		/// adjusted budget covers the price. Thirst 12, budget 10, price 3, no style match: three
		/// units, leaving budget 1 and thirst −3. The batch is then told the total count once.
		/// </summary>
		public void Purchase(MetaBeerBatch metaBatch, float score, MetaMarketplace market)
		{
			float satisfied = GetSatisfiedThirstValue(score);
			int counter = 0;
			int unitCount = (int) metaBatch.unitsRemaining;
			while (this.thirst > satisfied && unitCount > 0 && GetAdjustedBudget(metaBatch) >= metaBatch.salePrice)
			{
				counter += 1;
				unitCount -= 1;
                budget -= metaBatch.salePrice;
                thirst -= kThirstQuenchedPerUnit;
			}
			metaBatch.Purchase(counter);
		}

		/// <summary>
		/// The thirst value at which the customer is satisfied. Right now, always zero.
		/// </summary>
		/// <returns>The satisfied thirst value.</returns>
		/// <param name="score">Score.</param>
		public float GetSatisfiedThirstValue(float score)
		{
			return 0;
		}
	}
}
