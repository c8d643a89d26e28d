using System;
using System.IO;
using System.Linq;
using MetaFiz;
using Talbedex;
using Xunit;

namespace Fiz.Tests
{
	// Events, challenges, messages, equipment, Z's shop and the end of the career: the player's jobs through the host,
	// then the rules they rest on through the game's own classes.
	public class CareerTests
	{
		#region rules

		// The host's scene in this process, a player, a recipe of style 1, two judges (the second wants a flavor no batch has) and a prize of 50 coins.
		static MetaPlayer Game()
		{
			if (FizMain.Instance == null)
			{
				string previous = Directory.GetCurrentDirectory();
				Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fiz-career-" + Guid.NewGuid().ToString("N"))).FullName);
				FizHost.MainScene.Build();
				Directory.SetCurrentDirectory(previous);
			}
			if (FizMain.User == null)
			{
				MetaPlayerManager.Instance.Add(new MetaPlayer { id = SaveManager.Instance.LoadedPid });
			}
			if (MetaRecipeManager.Instance.Get(9201) == null)
			{
				MetaRecipeManager.Instance.Add(new MetaRecipe { id = 9201, Name = "Judged Lager", styleId = 1 });
				// The cheapest recipe, which a payment compares the coins left with.
				if (MetaRecipeManager.Instance.Get(1) == null)
				{
					MetaRecipeManager.Instance.Add(new MetaRecipe { id = 1, Name = "Thrifty Lager", styleId = 1 });
				}
				MetaTasteProfileManager.Instance.Add(new MetaTasteProfile { id = 9202, Name = "Plain Judge", styleId = 1 });
				MetaTasteProfileManager.Instance.Add(new MetaTasteProfile { id = 9203, Name = "Picky Judge", styleId = 1, requiredFlavors = new[] { 9999 } });
				MetaRewardManager.Instance.Add(new MetaReward { id = 9204, Name = "Prize", softCash = 50 });
			}
			return FizMain.User;
		}

		static MetaBeerBatch StoredBatch(int quality)
		{
			MetaBeerBatch batch = MetaBeerBatchManager.Instance.AddNewPlayerItem();
			batch.Name = "920-A";
			batch.metaRecipeId = 9201;
			batch.quality = quality;
			batch.units = batch.unitsYield = batch.unitsRemaining = 10;
			batch.state = EBatchState.InStorage;
			return batch;
		}

		// Enters a batch of that quality in a free event judged that way, to win a score of 80; true if it won.
		static bool Judge(EJudgingType type, int quality)
		{
			MetaEvent e = new MetaEvent
			{
				id = 9205, Name = "Test Event", isDynamicEvent = false, judgingType = type, unitsRequired = 10,
				judgesTasteProfileIds = new[] { 9202, 9203 }, scoreToWinMin = 80, scoreToWinMax = 80, rewardId = 9204,
			};
			MetaBeerBatch batch = StoredBatch(quality);
			float coins = FizMain.User.softCash;
			e.Enter(batch);
			Assert.Equal(EBatchState.EventEntered, batch.state);
			Assert.Equal(0, batch.unitsRemaining);
			EventEntry entry = e.entries.Single();
			Assert.Equal(batch.id, entry.batchId);
			Assert.Equal(entry.successful ? coins + 50 : coins, FizMain.User.softCash);
			Assert.Equal(entry.successful ? 50 : 0, batch.eventRevenue);
			return entry.successful;
		}

		[Fact]
		public void EventJudgingFollowsItsJudgingType()
		{
			MetaPlayer user = Game();

			// The judges score 100 and 0: the best passes, the average (50) does not.
			Assert.True(Judge(EJudgingType.BestScore, 100));
			Assert.False(Judge(EJudgingType.AverageScore, 100));
			Assert.True(Judge(EJudgingType.AverageScore, 160));
			Assert.True(Judge(EJudgingType.RepeatingDigits, 112));
			Assert.False(Judge(EJudgingType.RepeatingDigits, 123));

			// The Great White Ale: over the top score ends the career; over twice it, with the special ending.
			Assert.False(Judge(EJudgingType.GreatWhiteAle, 80));
			Assert.False(user.careerComplete);
			Assert.True(Judge(EJudgingType.GreatWhiteAle, 81));
			Assert.True(user.careerComplete && !user.se);
			Assert.False(SaveManager.Instance.SaveEnabled);
			Assert.True(Judge(EJudgingType.GreatWhiteAle, 161));
			Assert.True(user.se && CreditsScroller.showSpecialEnding);
			user.careerComplete = user.se = CreditsScroller.showSpecialEnding = false;
			SaveManager.Instance.SaveEnabled = true;
		}

		// Evaluates a challenge of that kind (rewarded with 50 coins) before and after meet() fulfils it.
		static void Completes<T>(T c, Action meet, params object[] args) where T : MetaChallenge
		{
			c.id = 9210 + MetaChallengeManager.Instance.Data.Count;
			c.Name = typeof(T).Name;
			c.rewardId = 9204;
			c.Locked = true;
			MetaChallengeManager.Instance.Add(c);
			MetaChallengeManager.Instance.EvaluateChallenges<T>(args);
			Assert.True(c.Locked, c.Name);
			meet();
			float coins = FizMain.User.softCash;
			MetaChallengeManager.Instance.EvaluateChallenges<T>(args);
			Assert.False(c.Locked, c.Name);
			Assert.Equal(coins + 50, FizMain.User.softCash);
			MetaChallengeManager.Instance.Remove(c);
		}

		[Fact]
		public void ChallengesOfEachKindCompleteWhenMetAndRecommendTheNext()
		{
			MetaPlayer user = Game();
			foreach (int id in new[] { 32, 48, 9220 })
			{
				if (MetaMarketplaceManager.Instance.Get(id) == null)
				{
					MetaMarketplaceManager.Instance.Add(new MetaMarketplace { id = id, Name = "Locked Market", Locked = true });
				}
			}
			if (MetaRewardManager.Instance.Get(328) == null)
			{
				MetaRewardManager.Instance.Add(new MetaReward { id = 328 });
			}
			MetaRecipe discovered = new MetaRecipe { id = 9206, Name = "Discovered Ale", styleId = 2, Locked = false };
			MetaBeerBatch batch = StoredBatch(100);

			// A recommended challenge recommends its next when done; a completion challenge follows the one it waits for.
			MetaChallengeBeerBatch quality = new MetaChallengeBeerBatch { batchQualityGreaterThanOrEqualTo = 150, recommended = true, nextChallengeId = 9299 };
			MetaChallengeMisc next = new MetaChallengeMisc { id = 9299, Name = "Next", numStorageSlotsGreaterThanOrEqualTo = 99, Visible = true, Locked = true };
			MetaChallengeManager.Instance.Add(next);
			MetaChallengeCompletion completion = new MetaChallengeCompletion { id = 9298, Name = "After Quality", Locked = true };
			MetaChallengeManager.Instance.Add(completion);
			Completes(quality, () => { batch.quality = 150; completion.challengesUnlocked = new[] { quality.id }; }, batch);
			Assert.True(next.recommended && !quality.recommended);
			Assert.False(completion.Locked);
			MetaChallengeManager.Instance.Remove(next);
			MetaChallengeManager.Instance.Remove(completion);

			Completes(new MetaChallengeCurrency { softCashGreaterThanOrEqualTo = (int)user.softCash + 100 }, () => user.softCash += 100, user);
			Completes(new MetaChallengeEmployee { numHiresIsGreaterThanOrEqualTo = user.numHires + 1 }, () => user.numHires++, user);
			Completes(new MetaChallengeMarketplace { marketplaceIdIsUnlocked = 9220 }, () => MetaMarketplaceManager.Instance.Get(9220).Locked = false);
			Completes(new MetaChallengeMisc { numStorageSlotsGreaterThanOrEqualTo = user.storageSlots + 1 }, () => user.storageSlots++, user);
			int recipes = MetaRecipeManager.Instance.Data.Count(x => !x.Locked && !x.PlayerCreated);
			Completes(new MetaChallengeRecipe { numRecipesUnlockedGreaterThanOrEqualTo = recipes + 1 }, () => MetaRecipeManager.Instance.Add(discovered));
			Completes(new MetaChallengeSale { batchRecipeIdIsEqualTo = 9206, sumUnitsSoldInAllBatchesIsGreaterThanOrEqualTo = 5 }, () =>
			{
				batch.metaRecipeId = 9206;
				batch.unitsRemaining = 5;
			});
		}

		[Fact]
		public void RewardChargesItsPriceAndGrantsUnlocksCoinsItemsAndScene()
		{
			MetaPlayer user = Game();
			MetaChallenge challenge = MetaChallengeManager.Instance.Add(new MetaChallengeMisc { id = 9230, Locked = true, Visible = false });
			MetaEmployee employee = MetaEmployeeManager.Instance.Add(new MetaEmployee { id = 9231, Locked = true, Visible = false });
			MetaEquipment equipment = MetaEquipmentManager.Instance.Add(new MetaEquipment { id = 9232, type = EWorkStation.Fermenting, Locked = true, Visible = false });
			MetaEvent e = MetaEventManager.Instance.Add(new MetaEvent { id = 9233, Visible = false });
			MetaItem item = MetaItemManager.Instance.Add(new MetaItem { id = 9234, Locked = true, Visible = false });
			MetaMarketplace market = MetaMarketplaceManager.Instance.Add(new MetaMarketplace { id = 9235, Locked = true, Visible = false });
			MetaRecipe recipe = MetaRecipeManager.Instance.Add(new MetaRecipe { id = 9236, styleId = 1, requiredIngredients = new[] { 9234, 0, 0, 0, 0, 0, 0, 0, 0 }, Locked = true, Visible = false });
			MetaReward reward = new MetaReward
			{
				id = 9237, Name = "Everything", softPrice = 100, softCash = 30, storageAdded = 1, setSceneTo = EScene.Downtown,
				challengesUnlocked = new[] { 9230 }, employeesUnlocked = new[] { 9231 }, equipmentsUnlocked = new[] { 9232 }, eventsVisible = new[] { 9233 },
				marketplacesUnlocked = new[] { 9235 }, recipesUnlocked = new[] { 9236 }, metaItemIds = new[] { 9234 }, metaItemQuantities = new[] { 3 },
			};
			user.softCash = 99;
			bool paid = false;
			MetaRewardManager.Instance.GetReward(reward, () => paid = true);
			Assert.False(paid || !recipe.Locked);
			Assert.True(InsufficientFundsModal.Instance.Visible);
			InsufficientFundsModal.Instance.skipShowingLowFundsModal = true;
			InsufficientFundsModal.Instance.Hide();

			user.softCash = 150;
			int slots = user.storageSlots;
			MetaRewardManager.Instance.GetReward(reward, () => paid = true);
			Assert.True(paid);
			Assert.Equal(150 - 100 + 30, user.softCash);
			Assert.Equal(slots + 1, user.storageSlots);
			Assert.False(challenge.Locked);
			Assert.True(!employee.Locked && employee.Visible && employee.hireable);
			Assert.True(!equipment.Locked && equipment.Visible);
			Assert.True(e.Visible);
			Assert.True(!market.Locked && market.Visible);
			Assert.True(!recipe.Locked && recipe.Visible);
			Assert.True(!item.Locked && item.Visible);
			Assert.Equal(3, item.quantityOwned);
			Assert.Equal(EScene.Downtown, user.mainScene);
			Assert.Equal(SceneBaseSingleton<DowntownScene>.Instance, FizMain.Instance.CurrentScene);
		}

		[Fact]
		public void EquipmentReplacesThePieceAtItsStation()
		{
			MetaPlayer user = Game();
			MetaEquipment kit = MetaEquipmentManager.Instance.Add(new MetaEquipment { id = 9240, type = EWorkStation.Boiling, Locked = false });
			MetaEquipment tank = MetaEquipmentManager.Instance.Add(new MetaEquipment { id = 9241, type = EWorkStation.Fermenting, Locked = false });
			MetaEquipment kettle = MetaEquipmentManager.Instance.Add(new MetaEquipment { id = 9242, type = EWorkStation.Boiling, Locked = true });
			user.equipment = new[] { 9240, 9241 };

			user.UseEquipment(kettle);
			Assert.Equal(new[] { 9240, 9241 }, user.equipment);
			kettle.Locked = false;
			user.UseEquipment(kettle);
			Assert.Equal(new[] { 9241, 9242 }, user.equipment);
			user.UseEquipment(kit);
			Assert.Equal(new[] { 9241, 9240 }, user.equipment);
		}

		#endregion
	}
}
