using System;
using System.IO;
using System.Linq;
using MetaFiz;
using Talbedex;
using UnityEngine;
using Xunit;

namespace Fiz.Tests
{
	// Selling: the player's jobs through the host, then the rules they rest on through the game's own classes.
	public class SellingTests
	{
		#region rules

		// The game's classes in this process: the host's scene (FizMain and its formulae), a player, a recipe of style 1 and a marketplace.
		static MetaMarketplace Market(int id)
		{
			if (FizMain.Instance == null)
			{
				string previous = Directory.GetCurrentDirectory();
				Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fiz-selling-" + Guid.NewGuid().ToString("N"))).FullName);
				FizHost.MainScene.Build();
				Directory.SetCurrentDirectory(previous);
			}
			FizMain.Instance.batchSaleFormulae = new DOBatchSaleFormulae();
			if (FizMain.User == null)
			{
				MetaPlayerManager.Instance.Add(new MetaPlayer { id = SaveManager.Instance.LoadedPid, softCash = 1000 });
				MetaRecipeManager.Instance.Add(new MetaRecipe { id = 1, Name = "Cheapest" });
				MetaRecipeManager.Instance.Add(new MetaRecipe { id = 9001, Name = "Test Lager", styleId = 1 });
				MetaTasteProfileManager.Instance.Add(new MetaTasteProfile { id = 9002, styleId = 1, desiredFlavors = new[] { 1 }, addedBudget = 2 });
				MetaFactory.Instance.Add(MetaTasteProfileManager.Instance);
				MetaStyleManager.Instance.Add(new MetaStyle { id = 9003, Name = "Test Style" });
				MetaFactory.Instance.Add(MetaStyleManager.Instance);
			}
			MetaMarketplace m = new MetaMarketplace
			{
				id = id, Name = "Test Market", competitionScoreMin = 50, competitionScoreMax = 150, commission = 0.1f,
				stockSizeAvailable = 100, stockSizeMax = 200, competitiveBatches = new MarketplaceCompetitorBatch[0],
			};
			MetaMarketplaceManager.Instance.Add(m);
			return m;
		}

		// 100 units costing 1 each, of style 1, with flavor 1.
		static MetaBeerBatch Batch(MetaMarketplace m, int quality, int salePrice)
		{
			return new MetaBeerBatch
			{
				metaRecipeId = 9001, quality = quality, flavors = new[] { 1 }, supplyCost = 100, laborCost = 0,
				units = 100, unitsYield = 100, unitsRemaining = 100, salePrice = salePrice, metaMarketplaceId = m.id,
				originalMetaMarketplaceId = m.id, state = EBatchState.ForSale,
			};
		}

		static MetaCustomer Customer(int styleId, int budget, float thirst)
		{
			return new MetaCustomer
			{
				tasteProfile = new MetaTasteProfile { id = 9002, styleId = styleId, desiredFlavors = new[] { 1 }, addedBudget = 2 },
				budget = budget, thirst = thirst, priceSensitivity = 1f,
			};
		}

		[Fact]
		public void CustomerScoresQualityStyleFlavorAndMarkup()
		{
			MetaMarketplace m = Market(9101);
			MetaGossipManager.Instance.AddGossipEnabled = false;
			bool couldNotAfford = false, refused = false;

			// coefficient 150-50 = 100; markup 2 over a pivot of 1.5 costs 100*0.5*0.4 = 20.
			float matched = Customer(1, 10, 10).EvaluateBatch(Batch(m, 100, 2), m, ref couldNotAfford, ref refused);
			Assert.Equal(100 + 100 + 30 - 20, matched, 3);
			float mismatched = Customer(2, 10, 10).EvaluateBatch(Batch(m, 100, 2), m, ref couldNotAfford, ref refused);
			Assert.Equal(100 - 65 + 30 - 20, mismatched, 3);
			float dearer = Customer(1, 10, 10).EvaluateBatch(Batch(m, 100, 4), m, ref couldNotAfford, ref refused);
			Assert.Equal(100 + 100 + 30 - 100, dearer, 3);
			Assert.False(couldNotAfford);

			// The taste profile's added budget counts only for its own style.
			Assert.Equal(0, Customer(2, 10, 10).EvaluateBatch(Batch(m, 100, 11), m, ref couldNotAfford, ref refused));
			Assert.True(couldNotAfford);
			couldNotAfford = false;
			Assert.NotEqual(0, Customer(1, 10, 10).EvaluateBatch(Batch(m, 100, 11), m, ref couldNotAfford, ref refused));
			Assert.False(couldNotAfford);
		}

		[Fact]
		public void CustomerBuysUntilQuenchedOrBrokeAndPaysLessCommission()
		{
			MetaMarketplace m = Market(9102);
			MetaBeerBatch batch = Batch(m, 100, 3);
			float coins = FizMain.User.softCash;

			// thirst 12 takes three units (5 each); a budget of 7 (+2 for the style) affords three at 3.
			Customer(1, 7, 12).Purchase(batch, 0, m);
			Assert.Equal(97, batch.unitsRemaining);
			Assert.Equal(9, batch.salesRevenue);
			Assert.Equal(0.9f, batch.comissionCost, 3);
			Assert.Equal(103, m.stockSizeAvailable);
			Assert.Equal(coins + 8.1f, FizMain.User.softCash, 3);

			// a budget of 2 (+2) affords only one.
			Customer(1, 2, 100).Purchase(batch, 0, m);
			Assert.Equal(96, batch.unitsRemaining);
		}

		[Fact]
		public void CustomerTakesTheBetterCompetitor()
		{
			MetaMarketplace m = Market(9103);
			MetaBeerBatch batch = Batch(m, 60, 2);
			MarketplaceManager.Instance.AddBatchForSale(m.id, batch);

			Assert.True(Customer(1, 10, 10).Shop(m));
			Assert.Equal(1, batch.numTimesChosenByCustomer);
			Assert.Equal(98, batch.unitsRemaining);

			m.competitiveBatches = new[] { new MarketplaceCompetitorBatch { styleId = 1, markup = 1.5f, qualityRangeMin = 400, qualityRangeMax = 400 } };
			Assert.True(Customer(1, 10, 10).Shop(m));
			Assert.Equal(1, batch.numTimesLostToCompetitor);
			Assert.Equal(98, batch.unitsRemaining);
			MarketplaceManager.Instance.RemoveBatchForSale(m.id, batch);
		}

		[Fact]
		public void StockingPaysTheFeeAndSplitsOffTheUnitsKept()
		{
			MetaMarketplace m = Market(9108);
			m.stockFee = 20;
			m.isOpen = true;
			MetaBeerBatch batch = MetaBeerBatchManager.Instance.AddNewPlayerItem();
			batch.CopyFrom(Batch(m, 80, 0));
			batch.Name = "901-A";
			batch.PlayerCreated = true;
			batch.state = EBatchState.InStorage;
			batch.metaMarketplaceId = batch.originalMetaMarketplaceId = -1;
			float coins = FizMain.User.softCash;

			Assert.True(m.StockBatch(batch, 3, 60, FizMain.User.id, true, true, null));
			Assert.Equal(coins - 20, FizMain.User.softCash);
			Assert.Equal(EBatchState.ForSale, batch.state);
			Assert.Equal(60, batch.unitsRemaining);
			Assert.Equal(3, batch.salePrice);
			Assert.Equal(20, batch.stockFeeCost);
			Assert.Equal(40, m.stockSizeAvailable);
			Assert.Contains(batch, m.GetBatchesForSale());
			MetaBeerBatch kept = MetaBeerBatchManager.Instance.Data.Single(x => x.Name == "901-B");
			Assert.Equal(40, kept.unitsRemaining);
			Assert.Equal(EBatchState.InStorage, kept.state);
			m.Close();
		}

		[Fact]
		public void MarketplaceMonthServesCustomersAndTakesOffSoldOutAndExpiredBatches()
		{
			MetaMarketplace m = Market(9109);
			m.isOpen = true;
			m.nextCompetitorRestockMonths = float.MaxValue;
			m.customersPerMonth = 20;
			m.customerBudgetMin = m.customerBudgetMax = 10;
			m.customerThirstMin = m.customerThirstMax = 10;
			m.weightedCustomerTasteProfiles = new[] { new MetaTasteProfileQuantityPair { Id = 9002, quantity = 1 } };
			float now = FizMain.User.GetMonths();
			MetaBeerBatch selling = Batch(m, 100, 2), expired = Batch(m, 50, 2), soldOut = Batch(m, 100, 2);
			selling.shelfLifeMonths = expired.shelfLifeMonths = soldOut.shelfLifeMonths = 2;
			selling.monthsAtSaleStart = soldOut.monthsAtSaleStart = now;
			expired.monthsAtSaleStart = now - 3;
			soldOut.unitsRemaining = 0;
			foreach (MetaBeerBatch b in new[] { selling, expired, soldOut })
			{
				MarketplaceManager.Instance.AddBatchForSale(m.id, b);
			}

			// A tenth of a month holds two customers (one every 1/20 month); each drinks two units.
			m.accumulatedTime = 0.101f;
			m.UpdateClient();
			Assert.Equal(2, selling.numTimesChosenByCustomer);
			Assert.Equal(96, selling.unitsRemaining);
			Assert.Equal(0.001f, m.accumulatedTime, 4);
			Assert.Equal(EBatchState.Expired, expired.state);
			Assert.Equal(65f, expired.recyclingRevenue, 3);
			Assert.Equal(EBatchState.SoldOut, soldOut.state);
			Assert.Equal(new[] { selling }, m.GetBatchesForSale());

			// Closing discards what is left.
			m.Close();
			Assert.False(m.isOpen);
			Assert.Equal(EBatchState.Expired, selling.state);
			Assert.Empty(m.GetBatchesForSale());
		}

		[Fact]
		public void ResearchCompletesInItsMonthWithinTheMarketsRanges()
		{
			MetaMarketplace m = Market(9110);
			m.isOpen = true;
			m.nextCompetitorRestockMonths = float.MaxValue;
			m.customerBudgetMin = 6;
			m.customerBudgetMax = 14;
			m.customerThirstMin = 5;
			m.customerThirstMax = 20;
			m.weightedCustomerTasteProfiles = new[] { new MetaTasteProfileQuantityPair { Id = 9002, quantity = 1 } };
			m.competitiveBatches = new[] { new MarketplaceCompetitorBatch { styleId = 1, qualityRangeMin = 70, qualityRangeMax = 90 } };
			m.pendingResearchLevel = 3;
			m.pendingResearchCustomerNumber = 12;
			m.pendingResearchCompletionMonths = FizMain.User.GetMonths() + 0.5f;

			m.UpdateClient();
			Assert.Equal(3, m.pendingResearchLevel);
			Assert.Equal(0, m.researchData.numCustomersPolled);

			m.pendingResearchCompletionMonths = FizMain.User.GetMonths();
			m.UpdateClient();
			Assert.Equal(0, m.pendingResearchLevel);
			Assert.Equal(12, m.researchData.numCustomersPolled);
			Assert.InRange(m.researchData.budgetMin, 6, m.researchData.budgetAvg);
			Assert.InRange(m.researchData.budgetMax, m.researchData.budgetAvg, 14);
			Assert.InRange(m.researchData.thirstMin, 5f, m.researchData.thirstMax);
			Assert.InRange(m.researchData.thirstMax, m.researchData.thirstMin, 20f);
			Assert.Equal(12, m.researchData.tasteProfiles.Single(x => x.Id == 9002).quantity);
			MarketplaceCompetitorBatch competitor = m.competitiveBatches[0];
			Assert.InRange(competitor.researchMinQuality, 70f, competitor.researchAvgQuality);
			Assert.InRange(competitor.researchMaxQuality, competitor.researchAvgQuality, 90f);
		}

		[Fact]
		public void CompetitorsRestockInTheirMonth()
		{
			MetaMarketplace m = Market(9111);
			m.isOpen = true;
			m.numCompetingBeersMin = 2;
			m.numCompetingBeersMax = 3;
			m.competitionMarkupMin = 1.2f;
			m.competitionMarkupMax = 1.6f;
			m.weightedPossibleCompetitionBatches = new[] { new MetaStyleQuantityPair { Id = 9003, quantity = 1 } };
			float now = FizMain.User.GetMonths();
			m.nextCompetitorRestockMonths = now + 0.5f;

			m.UpdateClient();
			Assert.Empty(m.competitiveBatches);

			m.nextCompetitorRestockMonths = now;
			m.UpdateClient();
			Assert.InRange(m.competitiveBatches.Length, 2, 3);
			foreach (MarketplaceCompetitorBatch c in m.competitiveBatches)
			{
				Assert.Equal(9003, c.styleId);
				Assert.InRange(c.markup, 1.2f, 1.6f);
				Assert.InRange(c.qualityRangeMin, 50f, 100f);
				Assert.InRange(c.qualityRangeMax, 100f, 150f);
			}
			Assert.Equal(now + FizMain.User.marketplaceRestockIntervalMonths, m.nextCompetitorRestockMonths);
		}

		[Fact]
		public void RecyclingRefundsSupplyCostOfUnitsLeft()
		{
			MetaMarketplace m = Market(9104);
			MetaBeerBatch batch = Batch(m, 60, 2);
			batch.unitsRemaining = 40;
			// 100 supply over a yield of 100, for 40 units, at the recycling factor 0.65.
			Assert.Equal(26f, batch.GetCurrentRecyclingValue(), 3);
		}

		[Fact]
		public void SeasonalMarketplaceOpensInItsMonths()
		{
			MetaMarketplace summer = new MetaMarketplace { id = 9105, openMonth = 5, closeMonth = 9 };
			Assert.False(summer.ShouldBeOpen(4.9f));
			Assert.True(summer.ShouldBeOpen(5f));
			Assert.True(summer.ShouldBeOpen(9f));
			Assert.False(summer.ShouldBeOpen(9.5f));
			Assert.True(summer.IsSeasonalMarketplace());

			MetaMarketplace winter = new MetaMarketplace { id = 9106, openMonth = 11, closeMonth = 3 };
			Assert.True(winter.ShouldBeOpen(12.5f));
			Assert.True(winter.ShouldBeOpen(2f));
			Assert.False(winter.ShouldBeOpen(6f));

			MetaMarketplace always = new MetaMarketplace { id = 9107 };
			Assert.False(always.IsSeasonalMarketplace());
			Assert.True(always.ShouldBeOpen(1f) && always.ShouldBeOpen(12.9f));
		}

		#endregion
	}
}
