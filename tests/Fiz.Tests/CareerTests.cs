using System;
using System.IO;
using System.Linq;
using MetaFiz;
using Talbedex;
using Xunit;
using static Fiz.Tests.Commands;

namespace Fiz.Tests
{
	// Events, challenges, messages, equipment, Z's shop and the end of the career: the player's jobs through the host,
	// then the rules they rest on through the game's own classes.
	public class CareerTests
	{
		#region jobs

		const string EventItem = "EventsMenu/Scrollview/Table/ExpandableListItem";

		// Another Thrifty Lager, every craft point on quality; its review page is looked at before brewing.
		static readonly string[] BrewForQuality = With(ThriftyLagerToItsReview(CraftPointsOnQuality, false), "screen", "click BrewMenu/Review/BrewButton", "wait 1");

		// After the tutorial (its challenge completed): a second brew (quality), its batch left in the Holding Area.
		static readonly string[] Brewed = With(PastTutorial(true), BrewForQuality, "wait 100", "screen", CloseTheTip, "wait 1", "click BatchCompleteModal/X", "wait 1");

		static readonly string[] OpenEquipment = With(OpenManageMenu(ManageItem.Equipment), "screen");
		static readonly string[] BuyCopperKettle = With(OpenEquipment, "click EquipmentMenu/Scrollview/Table/ExpandableListItem#2/button", "wait 3", "screen");

		// Into the first event of the events menu with the first batch offered.
		static readonly string[] EnterFirstEvent = With(OpenMenu(TopBarItem.Events),
			"click " + EventItem, "wait 1", "screen", "click " + EventItem + "/button", "wait 1", "screen", "click BatchesMenu/Wrapper/Scrollview/Grid/0000", "wait 1", "screen");

		static readonly string[] StoreHeldBatch = With(OpenManageMenu(ManageItem.Storage), CloseTheTip, "wait 1",
			"click StorageMenu/Grid/StorageTile1", "wait 1", "click TransferBatchModal/ButtonContainer/Button#1", "wait 1");

		// The Brew-Off won (the Brewers' Guild Cup's opening message closed), the Copper Kettle bought, the rest of the batch stored: a brew of Quality 400
		// meets the Quality Control challenge.
		static readonly string[] QualityControl = With(Brewed, EnterFirstEvent, "wait 3", CloseTheMessage, "wait 2", CloseTheMessage, "wait 1", BuyCopperKettle, StoreHeldBatch,
			BrewForQuality, "wait 100", "screen");

		[Fact]
		public void EnteringAnEventPaysTheFeeAndTheJudgesAwardThePrize()
		{
			using (var session = new GameSession())
			{
				string output = session.Play(With(Brewed, EnterFirstEvent, "wait 3", "screen", CloseTheMessage, "wait 2", "screen", CloseTheMessage, "wait 1",
					"click TopBarMenu/LeftAnchor/BackButton", "wait 1", OpenMenu(TopBarItem.Events), "click " + EventItem + "#2", "wait 1", "screen",
					"click " + EventItem + "#1", "wait 1", "screen", "click " + EventItem + "#1/button", "wait 1", "click BatchesMenu/Wrapper/Scrollview/Grid/0000", "wait 3", "screen"));
				// Each InOrder below goes on with the output the previous one returned, so the
				// labels are checked in the order the screens showed them.
				output = InOrder(output, "BatchCompleteModal/QualityLabel: Quality: 200", "BatchCompleteModal/YieldLabel: Yield: 66 Units",
					EventItem + "/nameLabel: Garage Brew-Off", EventItem + "/priceLabel: Entry Fee: [ffffff]`[-]25", "Results:[-]\\nNot yet attempted.",
					"TopBarMenu/LeftAnchor/Name: Select Batch for Garage Brew-Off", "BatchesMenu/Wrapper/Scrollview/Grid/0000/ID: 002-A");
				// Coins at the batch-select screen, before the fee.
				int before = Coins(output);

				// 10 of the 66 units go to the judges, the rest stays behind; the judges' verdict, then the prize of 500 coins (and the Brewers' Guild Cup, below).
				output = InOrder(output, "Held:[-] 002-B", "MessageModal/Wrapper/Title: Garage Brew-Off",
					"MessageModal/Wrapper/Message: The judges loved it!  You win the Garage Brew-Off.", "MessageModal/Wrapper/ButtonContainer/Button/Label: Done",
					"MessageModal/Wrapper/Title: Brewers' Guild Cup", "UI Root/");
				// (the tutorial's batch still sells at Eddy's Bodega meanwhile)
				Assert.InRange(Coins(output), before - 25 + 500, before - 25 + 500 + 20);
				output = InOrder(output, EventItem + "#2/priceLabel: Completed", "Results:[-]\\n[22ff22]Success[-]: 002-A Thrifty Lager Quality 200");

				// The prize enabled dynamic events: the Brewers' Guild Cup opened by itself, scaled to the best batch, the tutorial's (the first of Quality 200,
				// 137 units): a quarter of its yield, 90% to 110% of its Quality, and twice and ten times its recipe's ingredients (10 + 12 + 5) as fee and prize.
				MetaEvent cup = session.Saved<DOMetaManager<MetaEvent>>("-2-metaEvents.bytes").array.Single(x => x.id == 2);
				// 137 / 4 = 34.25 gives 34 units. 200 * 0.9 = 180 and 200 * 1.1 = 220. The fee is
				// 27 * 2 = 54.
				Assert.Equal(new[] { 34f, 180f, 220f, 54f }, new[] { cup.unitsRequired, cup.scoreToWinMin, cup.scoreToWinMax, cup.entryFee });
				// The prize is 27 * 10 = 270 coins.
				Assert.Equal(270, session.Saved<DOMetaManager<MetaReward>>("-2-metaRewards.bytes").array.Single(x => x.id == cup.rewardId).softCash);
				output = InOrder(output, EventItem + "#1/nameLabel: Brewers' Guild Cup", EventItem + "#1/priceLabel: Entry Fee: [ffffff]`[-]54", "Requires:[-][262626] 34 Units.",
					"TopBarMenu/LeftAnchor/Name: Events", "MessageModal/Wrapper/Title: Brewers' Guild Cup");
				// and it can be entered: 34 units of the rest of the Brew-Off's batch go to the guild's judges.
				MetaBeerBatch entered = session.Saved<DOMetaManager<MetaBeerBatch>>("-2-metaBeerBatches.bytes").array.Single(x => x.id == cup.entries.Single().batchId);
				// The tuple compares name and units together; 002-B is the Brew-Off's remainder.
				Assert.Equal(("002-B", 34f), (entered.Name, entered.units));
			}
		}

		[Fact]
		public void TheTutorialsChallengeCompletesByItselfGivesItsRewardAndRecommendsTheNext()
		{
			using (var session = new GameSession())
			{
				// The challenges menu is opened twice so the second visit can show the tip does
				// not come back.
				string output = session.Play(With(TutorialToTheTermsOfSale(CraftPointsOnYield), BeginTheSaleAndAnswerTheAnalyticsQuestion(true), "screen", CloseTheTutorialsLastMessage, "screen",
					OpenMenu(TopBarItem.Challenges), "screen", CloseTheTip, "wait 1", "click TopBarMenu/LeftAnchor/BackButton", "wait 1", OpenMenu(TopBarItem.Challenges), "screen"));

				// The alert, then the reward's Garage Brew-Off opening with its message, and the next challenge recommended.
				output = InOrder(output, "ChallengeAlert/Wrapper/NameLabel: Open for Business", "ChallengeAlert/Wrapper/DescriptionLabel: [e79e00]Completed:[-] Finish the tutorial.",
					"MessageModal/Wrapper/Title: Garage Brew-Off", "ChallengeAlert/Wrapper/NameLabel: Challenge: Quality Control",
					"ChallengeAlert/Wrapper/DescriptionLabel: [e79e00]Recommended:[-] Brew a batch with a Quality of 250 or more.");
				output = InOrder(output, "TopBarMenu/LeftAnchor/Name: Challenges", "TipModal/Title: Challenges", "ChallengeListItem000/nameLabel: Quality Control", "ChallengeListItem000/statusLabel: Recommended Progression Challenge",
					"Reward:[-][262626] 300 coins, a move to Slick and an invitation to the Great White Ale.", "ChallengeListItem001/nameLabel: Open for Business",
					"ChallengeListItem001/statusLabel: Completed Story Challenge", "ChallengeListItem002/nameLabel: Brewing Legend");

				// The tip shows once.
				output = InOrder(output, "TopBarMenu/LeftAnchor/Name: Challenges");
				Assert.DoesNotContain("TipModal", output);
			}
		}

		[Fact]
		public void StoryMessagesTypeOutOneAfterAnother()
		{
			using (var session = new GameSession())
			{
				// The short waits catch the second message still typing and then just after the
				// tap.
				string output = session.Play(With(QualityControl, CloseTheMessage, "wait 0.2", "screen", "click MessageModal/Wrapper/Background", "wait 0.1", "screen",
					CloseTheMessage, "wait 1", "screen", "wait 3", "screen", CloseTheMessage, "wait 1", "screen"));
				output = InOrder(output, "MessageModal/Wrapper/ButtonContainer/Button/Label: Next", "MessageModal/Wrapper/Title: Quality Control",
					"MessageModal/Wrapper/Message: A Quality of 250!  Word of your beer travels fast.\n", "BatchCompleteModal/QualityLabel: Quality: 400");

				// Next: the second message types out; a tap on the background shows it whole, with the button.
				string typing = ScreenWith(output, "MessageModal/Wrapper/Message: It reaches");
				Assert.DoesNotContain("MessageModal/Wrapper/ButtonContainer/Button", typing);
				// One to twelve letters of the name, then the line ends: the name is cut mid-way
				// while typing.
				Assert.Matches("MessageModal/Wrapper/Message: It reaches \\[175aad\\][A-Za-z ]{1,12}\n", typing);
				output = InOrder(output, typing, "MessageModal/Wrapper/ButtonContainer/Button/Label: Done",
					"MessageModal/Wrapper/Message: It reaches [175aad]Cyrus Uprum[-], the brewing legend.  He invites you to brew for the [e79e00]Great White Ale[-].");

				// Then the Great White Ale it revealed opens with its own message; the challenge's alert waits for the messages.
				Assert.DoesNotContain("ChallengeAlert/Wrapper/NameLabel: Quality Control", output.Substring(0, output.IndexOf("Cyrus Uprum awaits")));
				InOrder(output, "MessageModal/Wrapper/Title: Great White Ale", "MessageModal/Wrapper/Message: Cyrus Uprum awaits your best beer for the [e79e00]Great White Ale[-].",
					"ChallengeAlert/Wrapper/NameLabel: Quality Control", "ChallengeAlert/Wrapper/DescriptionLabel: [e79e00]Completed:[-] Brew a batch with a Quality of 250 or more.");
			}
		}

		[Fact]
		public void EquipmentBoughtReplacesItsStationsPieceAndJoinsTheNextBrew()
		{
			using (var session = new GameSession())
			{
				string output = session.Play(With(PastTutorial(true), BuyCopperKettle, BrewForQuality, "wait 100", "screen", "click BatchCompleteModal/X", "wait 1",
					OpenEquipment, "click EquipmentMenu/Scrollview/Table/ExpandableListItem#1/button", "wait 1", "screen"));
				// Coins on the screen where the kettle still reads BUY, before paying.
				int before = Coins(ScreenWith(output, "ExpandableListItem#2/button/Label: BUY"));
				output = InOrder(output, "EquipmentMenu/Scrollview/Table/ExpandableListItem#1/nameLabel: Garage Brew Kit", "ExpandableListItem#1/priceLabel: IN USE",
					"ExpandableListItem#2/nameLabel: Copper Kettle", "ExpandableListItem#2/priceLabel: [ffffff]`[-]1200", "ExpandableListItem#2/button/Label: BUY");
				output = InOrder(output, "ExpandableListItem#1/button/Label: USE", "ExpandableListItem#2/priceLabel: IN USE", "UI Root/");
				// (give or take the tutorial's batch selling and the top bar's coins catching up)
				Assert.InRange(Coins(output), before - 1200 - 30, before - 1200 + 30);
				output = InOrder(output, "TopBarMenu/LeftAnchor/Name: Brew Thrifty Lager    3 / 3", "EffectListItem000/nameLabel: Quality cap 400.  Brewers gain 250 XP per batch.");
				// Only what comes before the batch complete screen. The review page must not list
				// the garage kit's cap; with no batch screen, IndexOf gives -1 and Remove throws.
				Assert.DoesNotContain("Quality cap 200", output.Remove(output.IndexOf("BatchCompleteModal")));
				output = InOrder(output, "BatchCompleteModal/QualityLabel: Quality: 400");

				// The kit used again takes the kettle's place.
				InOrder(output, "ExpandableListItem#2/priceLabel: IN USE", "ExpandableListItem#1/priceLabel: IN USE", "ExpandableListItem#2/button/Label: USE");
			}

			// Locked equipment is not taken up.
			MetaPlayer user = Game();
			// Emptied so that anything taken up would show.
			user.equipment = new int[0];
			user.UseEquipment(MetaEquipmentManager.Instance.Add(new MetaEquipment { id = 9242, type = EWorkStation.Boiling, Locked = true }));
			Assert.Empty(user.equipment);
		}

		[Fact]
		public void WinningTheGreatWhiteAleEndsTheCareerAndOpensNewGamePlus()
		{
			using (var session = new GameSession())
			{
				string output = session.Play(With(QualityControl, CloseTheMessage, "wait 3", CloseTheMessage, "wait 3", CloseTheMessage, "wait 1", EnterFirstEvent, "wait 4", "screen",
					CloseTheMessage, "wait 1", "screen", "click GameOverModal/Button", "wait 1", "screen", "click GameOverModal/Button", "wait 5", "screen", "wait 25", "screen",
					"click TitleScreen/Panel/Buttons/Game2", "wait 1", "click CreateNewGamePlusPromptModal/ButtonContainer/Button#1", "wait 1", "screen",
					"click NewGamePlusModal/ButtonContainer/Button#1", "wait 1", "type EnterTextModal/EnterTextModalContents Fizzco Plus", "wait 10", "screen",
					TapTheTutorialText, "wait 1", OpenMenu(TopBarItem.Challenges), "screen", OpenEquipment));

				// The verdict, the stats, the credits (blank art), the title.
				output = InOrder(output, "TopBarMenu/LeftAnchor/Name: Select Batch for Great White Ale", "Grid/0000/ID: 003-A", "Grid/0000/Quality: 400",
					"MessageModal/Wrapper/ButtonContainer/Button/Label: Done", "MessageModal/Wrapper/Title: Great White Ale",
					"MessageModal/Wrapper/Message: \"Magnificent!\" says Cyrus.  Your brewery is the talk of the town.  Congratulations, you've completed your career!",
					"ChallengeAlert/Wrapper/NameLabel: Brewing Legend", "GameOverModal/Part1/amountsLabel:", "\\nY1 M8\\n", "GameOverModal/Button/Label: Next",
					"GameOverModal/Button/Label: Okay", "TitleScreen/Panel/Buttons/Game1/Label: Fizzco");

				// New Game +: from the finished career, past the intro and the tutorial, with its staff, its equipment and the challenge it kept.
				output = InOrder(output, "NewGamePlusModal/ButtonContainer/Button#1/Label: Fizzco", "NewGamePlusModal/ButtonContainer/Button#2/Label: Cancel",
					"UI Root/CharacterContainer/Dana Maltby", "UI Root/TutorialContainer/TutorialText/titleLabel: Welcome to New Game +", "TopBarMenu/LeftAnchor/Name: Fizzco Plus",
					"ChallengeListItem000/nameLabel: Quality Control", "ChallengeListItem000/statusLabel: Recommended Progression Challenge",
					"ChallengeListItem002/nameLabel: Brewing Legend", "ChallengeListItem002/statusLabel: Completed Progression Challenge",
					"ExpandableListItem#2/nameLabel: Copper Kettle", "ExpandableListItem#2/priceLabel: IN USE");

				// A further Play on the same session: both careers sit in their own save slot.
				output = session.Play(With(OpenTheSaveSlots, "screen"));
				InOrder(output, "TitleScreen/Panel/Buttons/Game1/Label: Fizzco", "TitleScreen/Panel/Buttons/Game2/Label: Fizzco Plus");
			}
		}

		[Fact]
		public void ZAppearsAYearOrSoAfterTheTutorialWithHerShop()
		{
			const string Honey = "ItemShopModal/ItemShopModalContents/IngredientsScrollview/UITable/ItemShopListItem0006";
			using (var session = new GameSession())
			{
				string output = session.Play(With(PastTutorial(true), "wait 400", "screen", "wait 320", "screen", CloseTheMessage, "wait 1", "screen",
					"click " + Honey, "wait 1", "click " + Honey + "/button", "wait 2", "screen"));

				// Ten months on (Y2 M1), no sign of Z; by month 20 (the tutorial ends in month 3) she has come, with her message, then her shop.
				Assert.DoesNotContain("Z Appears!", ScreenWith(output, "Y2 M1 `"));
				output = InOrder(output, "MessageModal/Wrapper/ButtonContainer/Button/Label: Done", "MessageModal/Wrapper/Title: Z Appears!",
					"MessageModal/Wrapper/Message: [175aad]Your mysterious brewer friend Z has arrived");
				InOrder(output, "ItemShopModal/Title: Z's Item Shop", Honey + "/nameLabel: Wildflower Honey", Honey + "/priceLabel: [ffffff]`[-]60",
					Honey + "/statusLabel: Available: 2", Honey + "/statusLabel: Available: 1");
				// The drop in coins between the two screens: one honey at 60. The 30 either way
				// covers sales meanwhile.
				int paid = Coins(ScreenWith(output, Honey + "/statusLabel: Available: 2")) - Coins(ScreenWith(output, Honey + "/statusLabel: Available: 1"));
				Assert.InRange(paid, 60 - 30, 60 + 30);
			}
		}

		#endregion

		#region rules

		// The host's scene in this process, a player, a recipe of style 1, two judges (the second wants a flavor no batch has) and a prize of 50 coins.
		static MetaPlayer Game()
		{
			GameSession.InProcessPlayer();
			if (MetaRecipeManager.Instance.Get(9201) == null)
			{
				MetaRecipeManager.Instance.Add(new MetaRecipe { id = 9201, Name = "Judged Lager", styleId = 1 });
				MetaTasteProfileManager.Instance.Add(new MetaTasteProfile { id = 9202, Name = "Plain Judge", styleId = 1 });
				// Flavor 9999 is on no batch, so this judge always scores 0.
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
			// Exactly the event's 10 units, so entering leaves none.
			batch.units = batch.unitsYield = batch.unitsRemaining = 10;
			batch.state = EBatchState.InStorage;
			return batch;
		}

		// Enters a batch of that quality in a free event judged that way, to win a score of 80; true if it won.
		static bool Judge(EJudgingType type, int quality)
		{
			// Min and max are both 80, so the score to win is fixed at 80.
			MetaEvent e = new MetaEvent
			{
				id = 9205, Name = "Test Event", isDynamicEvent = false, judgingType = type, unitsRequired = 10,
				judgesTasteProfileIds = new[] { 9202, 9203 }, scoreToWinMin = 80, scoreToWinMax = 80, rewardId = 9204,
			};
			MetaBeerBatch batch = StoredBatch(quality);
			// Taken before entering: the prize, if won, must be the only change.
			float coins = FizMain.User.softCash;
			e.Enter(batch);
			Assert.Equal(EBatchState.EnteredInEvent, batch.state);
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
			// Flags cleared so an earlier test's ending does not count here.
			user.careerComplete = user.se = false;

			// The judges score 100 and 0: the best passes, the average (50) does not.
			Assert.True(Judge(EJudgingType.BestScore, 100));
			Assert.False(Judge(EJudgingType.AverageScore, 100));
			Assert.True(Judge(EJudgingType.AverageScore, 160));
			Assert.True(Judge(EJudgingType.RepeatingDigits, 112));
			Assert.False(Judge(EJudgingType.RepeatingDigits, 123));

			// The Great White Ale: over the top score ends the career; over twice it, with the special ending.
			Assert.False(Judge(EJudgingType.AllGrownUprum, 80));
			Assert.False(user.careerComplete);
			Assert.True(Judge(EJudgingType.AllGrownUprum, 81));
			Assert.True(user.careerComplete && !user.se);
			// Saving stops once the career is complete.
			Assert.False(SaveManager.Instance.SaveEnabled);
			Assert.True(Judge(EJudgingType.AllGrownUprum, 161));
			Assert.True(user.se && CreditsScroller.showSpecialEnding);
			// Shared state put back for later tests.
			user.careerComplete = user.se = CreditsScroller.showSpecialEnding = false;
			SaveManager.Instance.SaveEnabled = true;
		}

		// Evaluates a challenge of that kind (rewarded with 50 coins) before and after meet() fulfils it.
		static void Completes<T>(T c, Action meet, params object[] args) where T : MetaChallenge
		{
			// Count before Add, so each call gets its own id. After Remove the count drops back,
			// and the next call reuses the id.
			c.id = 9210 + MetaChallengeManager.Instance.Data.Count;
			c.Name = typeof(T).Name;
			c.rewardId = 9204;
			// Evaluating first proves the starting state alone does not meet the challenge.
			c.Locked = true;
			MetaChallengeManager.Instance.Add(c);
			MetaChallengeManager.Instance.EvaluateChallenges<T>(args);
			Assert.True(c.Locked, c.Name);
			meet();
			// Read after meet(), which may itself change coins (the currency case adds 100). Only
			// the reward's 50 must follow.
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
			// quality.id is given inside Completes, so completion's link to it is set in meet,
			// after that.
			Completes(quality, () => { batch.quality = 150; completion.challengesUnlocked = new[] { quality.id }; }, batch);
			Assert.True(next.recommended && !quality.recommended);
			Assert.False(completion.Locked);
			MetaChallengeManager.Instance.Remove(next);
			MetaChallengeManager.Instance.Remove(completion);

			Completes(new MetaChallengeCurrency { softCashGreaterThanOrEqualTo = (int)user.softCash + 100 }, () => user.softCash += 100, user);
			Completes(new MetaChallengeEmployee { numHiresIsGreaterThanOrEqualTo = user.numHires + 1 }, () => user.numHires++, user);
			Completes(new MetaChallengeMarketplace { marketplaceIdIsUnlocked = 9220 }, () => MetaMarketplaceManager.Instance.Get(9220).Locked = false);
			// A misc challenge without a tutorial step is met past the tutorial.
			user.tutorialStep = ETutorialStep.DoneNewUserTutorial;
			Completes(new MetaChallengeMisc { numStorageSlotsGreaterThanOrEqualTo = user.storageSlots + 1 }, () => user.storageSlots++, user);
			user.tutorialStep = ETutorialStep.NotBegun;
			// One more unlocked game recipe than now: the discovered one, added unlocked.
			int recipes = MetaRecipeManager.Instance.Data.Count(x => !x.Locked && !x.PlayerCreated);
			Completes(new MetaChallengeRecipe { numRecipesUnlockedGreaterThanOrEqualTo = recipes + 1 }, () => MetaRecipeManager.Instance.Add(discovered));
			// 10 units yielded, 5 remaining: 5 sold.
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
				id = 9237, Name = "Everything", softPrice = 100, softCash = 30, storageAdded = 1,
				challengesUnlocked = new[] { 9230 }, employeesUnlocked = new[] { 9231 }, equipmentsUnlocked = new[] { 9232 }, eventsVisible = new[] { 9233 },
				marketplacesUnlocked = new[] { 9235 }, recipesUnlocked = new[] { 9236 }, metaItemIds = new[] { 9234 }, metaItemQuantities = new[] { 3 },
			};
			// One coin short of the price.
			user.softCash = 99;
			bool paid = false;
			MetaRewardManager.Instance.GetReward(reward, () => paid = true);
			// Refused: no callback, nothing unlocked.
			Assert.False(paid || !recipe.Locked);
			Assert.True(InsufficientFundsModal.Instance.Visible);
			InsufficientFundsModal.Instance.skipShowingLowFundsModal = true;
			InsufficientFundsModal.Instance.Hide();

			user.softCash = 150;
			int slots = user.storageSlots;
			MetaRewardManager.Instance.GetReward(reward, () => paid = true);
			Assert.True(paid);
			// 150 - 100 + 30 = 80.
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

			// The shipped story's rewards move the brewery: Downtown at the tutorial's end (74), then Slick at Quality Control (208).
			byte[] shipped = new SimpleAES().DecryptBytes(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "Meta", "metaRewards.bytes")));
			var rewards = ((DOMetaManager<MetaReward>)new MetaFizSerializer().Deserialize(new MemoryStream(shipped), null, typeof(DOMetaManager<MetaReward>))).array;
			MetaRewardManager.Instance.GetReward(rewards.Single(x => x.id == 74), null);
			Assert.Equal(EScene.Downtown, user.mainScene);
			Assert.Equal(SceneBaseSingleton<DowntownScene>.Instance, FizMain.Instance.CurrentScene);
			MetaRewardManager.Instance.GetReward(rewards.Single(x => x.id == 208), null);
			Assert.Equal(EScene.Sleek, user.mainScene);
			Assert.Equal(SceneBaseSingleton<SlickScene>.Instance, FizMain.Instance.CurrentScene);
		}

		#endregion
	}
}
