/*
 * Client-side behaviour of a MetaMarketplace: opening windows, customer simulation, market
 * research and batch removal. UpdateClient is the per-frame entry point. It restocks competitors
 * and finishes research when their month arrives, turns elapsed time into customers who shop with
 * one shared MetaCustomer, and then removes sold-out or expired batches through RemoveBatch.
 * DoPendingResearch dispatches on pendingResearchLevel to customer or competition sampling and
 * points the marketplace menu at the result. RemoveBatch returns unsold units to
 * stockSizeAvailable, recycles or unlists the batch and reports its profit; Close sends every
 * batch for sale through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Talbedex;

namespace MetaFiz
{
	public static class MetaMarketplaceExtensionsClient
	{
		/// <summary>
		/// Buffers filled during the scan in UpdateClient and emptied at its end, so removals
		/// happen after the loop over GetBatchesForSale rather than inside it.
		/// </summary>
		private static List<MetaBeerBatch> _expiredBatches = new List<MetaBeerBatch>();
		private static List<MetaBeerBatch> _soldOutBatches = new List<MetaBeerBatch>();
		/// <summary>
		/// One customer reused for every simulated visit; PopulateCustomerData refills it before
		/// each Shop call.
		/// </summary>
		public static MetaCustomer tempCustomer = new MetaCustomer();

		/// <summary>
		/// A closeMonth below openMonth means the window wraps past the year end. Example: open 10
		/// and close 3 is open at 10 or later, or before 3. Without a wrap both ends are inclusive.
		/// </summary>
		public static bool ShouldBeOpen(this MetaMarketplace m, float currentYearMonths)
		{
			if (m.closeMonth < m.openMonth) // We can reach this situation legitimately, if the marketplace is split into early and late periods.
			{
				// In this situation, we're good if currentMonths is later than the openMonth OR earlier than the closeMonth.
				return currentYearMonths >= m.openMonth || currentYearMonths < m.closeMonth;
			}
			else
			{
				// In this situation, we're good as long as currentMonths is between openMonth and closeMonth.
				return currentYearMonths >= m.openMonth && currentYearMonths <= m.closeMonth;
			}
		}

		/// <summary>
		/// Open 1 with close 13 counts as open all year. Otherwise a month already passed wraps
		/// into next year: current 9 and open 3 give 12 - 9 + 3 = 6, while current 2 and open 3
		/// give 1.
		/// </summary>
		public static float GetMonthsUntilOpen(this MetaMarketplace m)
		{
			// If it's always open, then you're already open
			if (Mathf.Approximately(m.openMonth, 1) && Mathf.Approximately(m.closeMonth, 13))
			{
				return 0;
			}

			float currentMonth = FizMain.User.GetCurrentYearMonths();
			if (m.openMonth < currentMonth)
			{
				return 12 - currentMonth + m.openMonth;
			}
			else
			{
				return m.openMonth - currentMonth;
			}
		}

		/// <summary>
		/// Same wrap rule for the close month; an all-year marketplace reports float.MaxValue.
		/// </summary>
		public static float GetMonthsUntilClose(this MetaMarketplace m)
		{
			// If it's always open, then you're already open
			if (Mathf.Approximately(m.openMonth, 1) && Mathf.Approximately(m.closeMonth, 13))
			{
				return float.MaxValue;
			}
			float currentMonth = FizMain.User.GetCurrentYearMonths();
			if (m.closeMonth < currentMonth)
			{
				return 12 - currentMonth + m.closeMonth;
			}
			else
			{
				return m.closeMonth - currentMonth;
			}

		}

		public static void Close(this MetaMarketplace m)
		{
			m.isOpen = false;

			// Iterates a ToList snapshot so the loop does not depend on RemoveBatch changing the
			// for-sale collection; each batch expires and its units go back to stock.
			foreach (MetaBeerBatch batch in m.GetBatchesForSale().ToList())
			{
				m.RemoveBatch(batch, EBatchState.Expired); //unsold units are discarded when the marketplace closes.
			}

			m.competitiveBatches = new MarketplaceCompetitorBatch[0];
			MetaMarketplaceManager.Instance.Dirty = true;
		}

		public static void UpdateClient(this MetaMarketplace m)
		{
			float months = FizMain.User.GetMonths();

			if (months >= m.nextCompetitorRestockMonths)
			{
				m.SpawnCompetitors();
				MarketplaceManager.Instance.SaveAtEndOfUpdate();
			}

			if ((m.pendingResearchLevel != 0) && (months >= m.pendingResearchCompletionMonths))
			{
				m.DoPendingResearch();
			}

			if (m.customersPerMonth > 0)
			{
				// accumulatedTime counts in months; each frame adds deltaTime divided by the
				// seconds in a month.
				m.accumulatedTime += Time.deltaTime / FizMain.User.monthInSeconds;
				float monthsPerCustomer = 1.0f / m.customersPerMonth;

				// One customer per whole interval. Example: 4 customers per month gives 0.25
				// months each, so 0.6 accumulated yields two customers and leaves 0.1. If Shop
				// returns false the loop stops and the leftover time stays stored.
				while (m.accumulatedTime >= monthsPerCustomer)
				{
					m.accumulatedTime -= monthsPerCustomer;
					m.PopulateCustomerData(tempCustomer);

					if (!tempCustomer.Shop(m))
					{
						break; //nothing left for sale here.
					}
				}
			}

			// Sold-out is checked first, so in this scan a batch with no units left is never
			// marked expired.
			foreach (MetaBeerBatch batch in m.GetBatchesForSale())
			{
				if (batch.unitsRemaining <= 0)
				{
					_soldOutBatches.Add(batch);
				}
				else if (batch.GetSaleTimeMonths() >= batch.shelfLifeMonths)
				{
					_expiredBatches.Add(batch);
				}
			}

			foreach (MetaBeerBatch batch in _soldOutBatches)
			{
				m.RemoveBatch(batch, EBatchState.SoldOut);
			}

			foreach (MetaBeerBatch batch in _expiredBatches)
			{
				m.RemoveBatch(batch, EBatchState.Expired);
			}

			_soldOutBatches.Clear();
			_expiredBatches.Clear();
		}

		/// <summary>
		/// Level 0 means none, 1 runs customer research only, 2 competition only, and any other
		/// non-zero value both; the level resets to 0 afterwards.
		/// </summary>
		public static void DoPendingResearch(this MetaMarketplace m)
		{
			if (m.pendingResearchLevel == 0)  // "No Research"
			{
				Log.Warning("Attempting research on a marketplace with no pending research data!");
				return;
			}

			// "Full Research" or "Customers Only"
			bool customersResearched = false;
			if (m.pendingResearchLevel != 2)
			{
				DoCustomerResearch(m);
				customersResearched = true;
			}

			if (m.pendingResearchLevel != 1)
			{
				DoCompetitionResearch(m);
			}

			// Finish up.  Show the stuff.
			m.pendingResearchLevel = 0;
			MetaMarketplaceManager.Instance.Dirty = true;
			SaveManager.Instance.SaveWhenAppropriate();

			// An open marketplace menu is refreshed and switched to the customers tab if customers
			// were researched, otherwise competition; the banner callback does the same after
			// opening the menu on this marketplace.
			if (MarketplaceMenu.Instance.PrefabGo.active)
			{
				MarketplaceMenu.Instance.UpdateItemIfSelected(m);
				if (customersResearched)
				{
					MarketplaceMenu.Instance.GoToCustomersTab();
				}
				else
				{
					MarketplaceMenu.Instance.GoToCompetitionTab();
				}
			}

			// The banner stays up longer during the ClickSellBatch tutorial step.
			float showTimer = TutorialManager.Instance.SessionTutorialStep == ETutorialStep.ClickSellBatch ? 2.6f : 1.04f;
			NotificationBanner.Instance.Show(string.Format("Marketing research for [{0}]{1}[-] has completed!", "e79e00", m.Name), showTimer, delegate
			{
				UIManager.Instance.ChangeMenu(MarketplaceMenu.Instance);
				MarketplaceMenu.Instance.SelectItemWithMarketplace(m);
				if (customersResearched)
				{
					MarketplaceMenu.Instance.GoToCustomersTab();
				}
				else
				{
					MarketplaceMenu.Instance.GoToCompetitionTab();
				}
			});

			// When the difficulty level was set, the old research data was wiped, so we need to save this now.
			MarketplaceManager.Instance.SaveAtEndOfUpdate();
		}

		/// <summary>
		/// Min and max start at opposite extremes so the first sampled customer sets both.
		/// </summary>
		public static void DoCustomerResearch(this MetaMarketplace m)
		{
			// Reset the research data.
			m.researchData.budgetMax = Int32.MinValue;
			m.researchData.budgetMin = Int32.MaxValue;
			m.researchData.budgetAvg = 0;
			m.researchData.thirstMax = float.MinValue;
			m.researchData.thirstMin = float.MaxValue;
			m.researchData.thirstAvg = 0;
			m.researchData.numCustomersPolled = m.pendingResearchCustomerNumber;
			m.researchData.monthCustomersPolled = FizMain.User.GetMonthsAsInt();
			m.researchData.tasteProfiles = new List<MetaTasteProfileQuantityPair>();

			// Loop through customers and gather stats
			MetaCustomer customer = new MetaCustomer();

			// A count of zero or less becomes 5 before sampling, so the averages below never
			// divide by zero.
			if (m.pendingResearchCustomerNumber <= 0)
			{
				Log.Warning(string.Format("Trying to do Customer Research at {0} with pendingResearchCustomerNumber set to 0!  TutorialStep is {1}.  Changing to 5...",
					m.Name, TutorialManager.Instance.SessionTutorialStep));
				m.pendingResearchCustomerNumber = 5;
			}

			for (int i = 0; i < m.pendingResearchCustomerNumber; ++i)
			{
				m.PopulateCustomerData(customer);

				if (customer.budget > m.researchData.budgetMax)
				{
					m.researchData.budgetMax = customer.budget;
				}
				if (customer.budget < m.researchData.budgetMin)
				{
					m.researchData.budgetMin = customer.budget;
				}
				m.researchData.budgetAvg += customer.budget;

				if (customer.thirst > m.researchData.thirstMax)
				{
					m.researchData.thirstMax = customer.thirst;
				}
				if (customer.thirst < m.researchData.thirstMin)
				{
					m.researchData.thirstMin = customer.thirst;
				}

				m.researchData.thirstAvg += customer.thirst;

				MetaTasteProfile profile = customer.tasteProfile;
				// Tallies customers per taste profile id, adding a pair the first time a profile
				// appears.
				MetaTasteProfileQuantityPair pair = m.researchData.tasteProfiles.FirstOrDefault(x => x.Id == profile.id);
				if (pair == null)
				{
					pair = new MetaTasteProfileQuantityPair();
					pair.Id = profile.id;
					pair.quantity = 0;
					m.researchData.tasteProfiles.Add(pair);
				}

				++pair.quantity;
			}

			// Sort the list for most-popular-first order.
			m.researchData.tasteProfiles.Sort(delegate(MetaTasteProfileQuantityPair x, MetaTasteProfileQuantityPair y)
			{
				// Descending quantity puts the most common profile first.
				return y.quantity.CompareTo(x.quantity);
			});

			m.researchData.budgetAvg /= m.pendingResearchCustomerNumber;
			m.researchData.thirstAvg /= m.pendingResearchCustomerNumber;
		}

		public static void DoCompetitionResearch(this MetaMarketplace m)
		{
			// The customer count doubles as the competitor sampling budget below.
			m.researchData.numCompetitorsPolled = m.pendingResearchCustomerNumber;
			m.researchData.monthCompetitorsPolled = FizMain.User.GetMonthsAsInt();

			int numCompetitors = m.competitiveBatches.Length;
			// An empty competitor list counts as one so the division below never divides by zero.
			if (numCompetitors == 0)
			{
				numCompetitors = 1;
			}

			if (m.pendingResearchCustomerNumber == 0)
			{
				Log.Warning(string.Format("Trying to do Competitor Research at {0} with pendingResearchCustomerNumber set to 0!  TutorialStep is {1}.  Changing to 5...",
					m.Name, TutorialManager.Instance.SessionTutorialStep));
				m.pendingResearchCustomerNumber = 5;
			}

			// The budget is spread over competitors and rounded up. Example: 10 with 3 competitors
			// gives ceil(3.33) = 4 samples each.
			int numGuesses = Mathf.CeilToInt((float)m.pendingResearchCustomerNumber / (float)numCompetitors);
			foreach (MarketplaceCompetitorBatch competitor in m.competitiveBatches)
			{
				competitor.researchMaxQuality = float.MinValue;
				competitor.researchMinQuality = float.MaxValue;
				competitor.researchAvgQuality = 0;

				for (int i = 0; i < numGuesses; ++i)
				{
					float q = Utils.RandomRange(competitor.qualityRangeMin, competitor.qualityRangeMax);

					if (q > competitor.researchMaxQuality)
					{
						competitor.researchMaxQuality = q;
					}

					if (q < competitor.researchMinQuality)
					{
						competitor.researchMinQuality = q;
					}

					competitor.researchAvgQuality += q;
				}

				competitor.researchAvgQuality /= numGuesses;
			}
		}

		/// <summary>
		/// Returns a fresh customer, unlike the shared tempCustomer used by UpdateClient.
		/// </summary>
		public static MetaCustomer SpawnCustomer(this MetaMarketplace m)
		{
			MetaCustomer c = new MetaCustomer();
			m.PopulateCustomerData(c);
			return c;
		}

		public static void RemoveBatch(this MetaMarketplace m, MetaBeerBatch batch, EBatchState newState)
		{
			// Records the final state and month, then returns unsold units, rounded to whole
			// units, to the stockpile.
			batch.state = newState;
			batch.monthsAtSaleEnd = FizMain.User.GetMonths();

			// Return the batch's stock back to the stockpile.
			m.stockSizeAvailable += Mathf.RoundToInt(batch.unitsRemaining);
			MetaMarketplaceManager.Instance.Dirty = true;
			SaveManager.Instance.SaveWhenAppropriate();

			// Expired, sold-out and user-removed batches are recycled; any other state only takes
			// the batch off sale through MarketplaceManager.
			if (newState == EBatchState.Expired || newState == EBatchState.SoldOut || newState == EBatchState.RemovedByUser)
			{
				// This is a secret easter egg that we don't want to mess with when we're still playing chapter 1.
				if (m.id == MetaMarketplaceManager.kTwelveBellsId && MetaChallengeManager.Instance.Get(MetaChallengeManager.kGhostlyTearsId).Locked && MetaBeerBatchManager.Instance.Data.Any(x => x.originalMetaMarketplaceId == m.id && x.id != batch.id))
				{
					// Shown only at the Twelve Bells marketplace while the Ghostly Tears challenge
					// is locked and another batch from this marketplace exists; the modal is
					// scheduled through Utils.CallLater with 3 and destroys itself on hide.
					Utils.CallLater(delegate
						{
							ModalBase mb = new ModalBase();
							mb.PrefabGo.name = "ShowGhostlyTearsHintModal";
							mb.SetDimensions(700, 360);
							mb.DestroyOnHide = true;

							mb.AddButton("Yes", delegate(UnityEngine.GameObject GameObject)
								{
									MetaChallenge ghostlyTearsChallenge = MetaChallengeManager.Instance.Get(MetaChallengeManager.kGhostHunterId);
									mb.Hide();
									if (ghostlyTearsChallenge != null) // it should never /not/ be null, but just in case
									{
										NotificationBanner.Instance.Enabled = false;
										EventManager.Instance.ShowMessages(ghostlyTearsChallenge, ghostlyTearsChallenge.successMessages, delegate
											{
												NotificationBanner.Instance.Enabled = true;
											});
									}
								});

							mb.AddButton("No Thanks", delegate(UnityEngine.GameObject GameObject)
								{
									mb.Hide();
								});

							mb.SetText("A Haunted Hint...", "That Batch didn't end the banshee's anguish.  Would you like to view the story message for the Ghostly Tears Challenge again?", false);
							mb.Show();
						}, 3);
				}

				batch.Recycle(newState);
			}
			else
			{
				MarketplaceManager.Instance.RemoveBatchForSale(m.id, batch);
			}

			// Batch Audit Analytics
			int autoTierQuality = Mathf.RoundToInt(batch.quality / 50f);
			int autoTierQualityFloor = autoTierQuality * 50;

			Talbedex.Analytics.TrackEvent("Batch Profit",
				string.Format("{0}:{1}:p{2}", m.Name, batch.GetRecipe().GetOriginalRecipe().Name, batch.salePrice),
				string.Format("Quality Tier {0}", autoTierQualityFloor),
				Mathf.RoundToInt(batch.GetProfit()),
				true);
		}
	}
}
