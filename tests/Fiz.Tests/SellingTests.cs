using System;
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

		// The game's classes in this process: FizMain (its formulae), a player, a recipe of style 1 and a marketplace.
		static MetaMarketplace Market(int id)
		{
			if (FizMain.Instance == null)
			{
				new GameObject("FizMain").AddComponent<FizMain>();
			}
			FizMain.Instance.batchSaleFormulae = new DOBatchSaleFormulae();
			if (FizMain.User == null)
			{
				MetaPlayerManager.Instance.Add(new MetaPlayer { id = SaveManager.Instance.LoadedPid });
			}
			if (MetaRecipeManager.Instance.Get(9001) == null)
			{
				MetaRecipeManager.Instance.Add(new MetaRecipe { id = 9001, Name = "Test Lager", styleId = 1 });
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
