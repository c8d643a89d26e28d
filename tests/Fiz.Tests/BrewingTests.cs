using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MetaFiz;
using Talbedex;
using Xunit;
using static Fiz.Tests.Commands;

namespace Fiz.Tests
{
	// Brewing: the player's jobs through the host, then the rules they rest on through the game's own classes.
	public class BrewingTests
	{
		#region jobs

		/// <summary>
		/// Item 001 of the recipe list is Midnight Stout; item 000 is Thrifty Lager, the one
		/// starred below.
		/// </summary>
		const string Stout = "BrewMenu/RecipesScrollview/UITable/RecipeListItem001";
		/// <summary>
		/// Takes a 1-based position in the Ingredients tab's list after the '#'.
		/// </summary>
		const string Ingredients = "BrewMenu/IngredientsScrollview/UITable/ExpandableListItem#";

		// The tutorial's brew: Thrifty Lager filled (buying what's missing), each job dragged onto the employee below it,
		// every craft point (11) on yield, brewed.
		static readonly string[] FirstBrew = With(NewGame, BrewThriftyLager(CraftPointsOnYield, true));

		// Another Thrifty Lager: fill (buying what's missing), the same jobs as last time, every craft point on quality, brew.
		static readonly string[] BrewAgain = With(ThriftyLagerToItsJobs(), "click BrewMenu/JobAssignment/Jobs/SameJobsButton", "wait 1", "screen", "click BrewMenu/NextItemButton", "wait 1",
			SpendTheCraftPoints(CraftPointsOnQuality), "click BrewMenu/Review/BrewButton", "wait 1");

		[Fact]
		public void BrewedBatchGoesThroughItsStagesToTheBatchCompleteModal()
		{
			using (var session = new GameSession())
			{
				// Each "screen" gives one entry: screens[0] after 30 waits, screens[1] 120 waits
				// later.
				string[] screens = Screens(session.Play(With(FirstBrew, "wait 30", "screen", "wait 120", "screen")));
				// a third of the way: the second job (mashing and boiling, dragged onto Iris Foam) is being worked
				Assert.Contains("Brewing:[-] Thrifty Lager (3", screens[0]);
				Assert.Contains("UI Root/CharacterContainer/Iris Foam/spriteContainer/sprite: [overalls_work_", screens[0]);
				Assert.Contains("UI Root/CharacterContainer/Dana Maltby/spriteContainer/sprite: [overalls_idle_", screens[0]);
				// in the garage, the brewery's first scene
				Assert.Contains("UI Root/SceneContainer/SceneGarage/progressBar: [progress_bar]", screens[0]);
				// 11 craft points on yield: 65 + 12 * 12 / 2 units; quality well over the garage kit's cap of 200
				Assert.Contains("BatchCompleteModal/TitleLabel: Batch 001-A Complete!", screens[1]);
				Assert.Contains("BatchCompleteModal/YieldLabel: Yield: 137 Units", screens[1]);
				Assert.Contains("BatchCompleteModal/QualityLabel: Quality: 200", screens[1]);
				Assert.Contains("Held:[-] 001-A", screens[1]);
			}
		}

		[Fact]
		public void QueuedBatchStartsWhenTheHoldingAreaIsEmptied()
		{
			// screens[1] is the one inside BrewAgain, after "same jobs". Every later index is one
			// higher than the "screen" commands written here.
			using (var session = new GameSession())
			{
				// The jobs dragged crosswise (job 1 onto employee 4, 2 onto 3, 3 onto 2, 4 onto 1): no drag is taken for a swipe that turns the page.
				string[] screens = Screens(session.Play(With(PastTutorial(true), BrewThriftyLager(CraftPointsOnQuality, false, new[] { 4, 3, 2, 1 }), "wait 30", "screen", BrewAgain,
					"screen", "click EnqueueBatchModal/ButtonContainer/Button#1", "wait 1", "screen", "wait 120", "screen",
					"click BatchCompleteModal/StorageButton", "wait 1", CloseTheTip, "wait 1",
					"click StorageMenu/Grid/StorageTile1", "wait 1", "click TransferBatchModal/ButtonContainer/Button#1", "wait 1", "screen")));
				// a third of the way: the second job (mashing and boiling, dragged onto Otto Brauer) is being worked
				Assert.Contains("Brewing:[-] Thrifty Lager (3", screens[0]);
				Assert.Contains("UI Root/CharacterContainer/Otto Brauer/spriteContainer/sprite: [apron_work_", screens[0]);
				// "same jobs" gives each employee the job of the last batch
				Assert.Contains("BrewMenu/JobAssignment/Employees/Grid/JobEmployeeItem#2/sprite: [jobs_fermenting]", screens[1]);
				Assert.Contains("BrewMenu/NextItemButton/Label: NEXT", screens[1]);
				// The second brew is asked for while the first still brews, so it is offered for
				// the queue.
				Assert.Contains("EnqueueBatchModal/Title: Enqueue Batch", screens[2]);
				Assert.Contains("Brewing:[-] Thrifty Lager (", screens[3]);
				Assert.Contains("Queued:[-] Thrifty Lager", screens[3]);
				// The first batch is done and held while the queued one waits. The queue does not
				// move while the holding area is full.
				Assert.Contains("Brewing:[-] [666666]None[-]    [666666]Queued:[-] Thrifty Lager    [666666]Held:[-] 002-A", screens[4]);
				Assert.Contains("BatchCompleteModal/TitleLabel: Batch 002-A Complete!", screens[4]);
				// With 002-A moved to storage slot 1, the queued Thrifty Lager starts brewing.
				Assert.Contains("Brewing:[-] Thrifty Lager (", screens[5]);
				Assert.Contains("Queued:[-] [666666]None[-]    [666666]Held:[-] [666666]None[-]", screens[5]);
				Assert.Contains("StorageMenu/Grid/StorageTile1/Name: 002-A - Thrifty Lager", screens[5]);
			}
		}

		// A recipe as saved: its grid layout is the one MetaRecipeManager.ShuffleRecipes gave it for this game.
		static MetaRecipe SavedRecipe(GameSession session, int recipeId)
		{
			// Single: exactly one saved recipes file must be in the session's folder; none or
			// several throw.
			string file = Directory.GetFiles(Path.Combine(session.Folder, "Nothing here"), "*-metaRecipes.bytes").Single();
			return MetaRecipeManager.Instance.GetDOMetaManagerFromProto(false, file).array.Single(x => x.id == recipeId);
		}

		[Fact]
		public void RecipeIsDiscoveredByPlacingItsPatternOnTheGrid()
		{
			using (var session = new GameSession())
			{
				// The Ingredients tab lists Pale Malt (shown expanded), Roasted Barley, Cascade Hops, Ale Yeast and Spring Water (owned):
				// buy one of each of the others.
				int[] listed = { 1, 5, 2, 3, 4 };
				// Item 1 is already expanded, so only its button is pressed. Items 2 to 4
				// (Range(2, 3)) are expanded, then bought. Item 5 is owned and skipped.
				string[] buy = new[] { "click " + Ingredients + "1/button" }.Concat(Enumerable.Range(2, 3).SelectMany(i => new[] { "click " + Ingredients + i, "click " + Ingredients + i + "/button" })).ToArray();
				string screen = session.Play(With(PastTutorial(true), OpenMenu(TopBarItem.Brew), "click BrewMenu/EditorBackground/RightTab", "wait 1", buy,
					"drag " + Ingredients + "1 BrewMenu/RecipeGrid/5/square", "wait 1", "screen"));
				Assert.Contains(Ingredients + "1/statusLabel: Owned: 1", screen);
				Assert.Contains("BrewMenu/RecipeIconsGrid/5/label: 1", screen);
				// One ingredient on its own fills no recipe's pattern.
				Assert.Contains("BrewMenu/StyleLabel: Invalid Combination", screen);

				// The pattern is read from this game's save because a new game shuffles it, so the
				// squares cannot be written in.
				int[] layout = SavedRecipe(session, 2).requiredIngredients;
				// Nine squares: index 0 to 8 is square 1 to 9, and 0 is an empty slot with nothing
				// to drag.
				string[] place = Enumerable.Range(0, 9).Where(i => layout[i] != 0)
					.Select(i => string.Format("drag {0}{1} BrewMenu/RecipeGrid/{2}/square", Ingredients, Array.IndexOf(listed, layout[i]) + 1, i + 1)).ToArray();
				screen = session.Play(With(Continue, OpenMenu(TopBarItem.Brew), "click BrewMenu/EditorBackground/RightTab", "wait 1", place, "wait 1", "screen"));
				Assert.Contains("BrewMenu/NameLabel: Midnight Stout", screen);
				Assert.Contains("BrewMenu/StyleLabel: Stout", screen);
				Assert.Contains("BrewMenu/NextItemButton/Label: NEXT", screen);
				// The discovery is kept in the save, not only shown.
				Assert.False(SavedRecipe(session, 2).Locked);
			}
		}

		[Fact]
		public void RecipeIsBoughtWhenTheCoinsAllowThenFilledByBuyingItsMissingIngredients()
		{
			// The button still reads BUY after the first press. Only the second press buys, or
			// reports too few coins.
			string[] viewAndBuyStout = { "click " + Stout, "wait 1", "click " + Stout + "/button", "wait 3", "screen", "click " + Stout + "/button", "wait 3", "screen" };
			using (var session = new GameSession())
			{
				// Analytics refused: too few coins for Midnight Stout (400).
				string[] screens = Screens(session.Play(With(PastTutorial(false), OpenMenu(TopBarItem.Brew), viewAndBuyStout)));
				Assert.Contains(Stout + "/button/Label: BUY", screens[0]);
				Assert.Contains("InsufficientFundsModal/Title: Insufficient Funds", screens[1]);
				Assert.Contains(Stout + "/button/Label: BUY", screens[1]);

				// The thousand coins that analytics allowed gives: bought, then filled.
				session.EditSavedPlayer(x => x.softCash += 1000);
				// The third press reads FILL and opens the purchase offer (screens[2]). Button#1
				// accepts it (screens[3]).
				screens = Screens(session.Play(With(Continue, OpenMenu(TopBarItem.Brew), viewAndBuyStout, "click " + Stout + "/button", "wait 1", "screen",
					"click PurchaseIngredientsModal/ButtonContainer/Button#1", "wait 3", "screen")));
				Assert.Contains(Stout + "/button/Label: BUY", screens[0]);
				Assert.Contains(Stout + "/button/Label: FILL", screens[1]);
				// Spring Water is owned; the other four are bought for 10 + 14 + 15 + 12
				Assert.Contains("PurchaseIngredientsModal/Message: You don't own all of the ingredients for Midnight Stout.  Buy the missing ones for [ffffff]`[-]51?", screens[2]);
				Assert.Equal(4, screens[2].Split('\n').Count(x => x.EndsWith("/statusLabel: Needed: 1")));
				Assert.DoesNotContain("PurchaseIngredientsModal", screens[3]);
				Assert.Contains("BrewMenu/NextItemButton/Label: NEXT", screens[3]);
			}
		}

		[Fact]
		public void LowFundsOfferGivesThriftyLagersIngredientsAndLeadsToItsBrew()
		{
			using (var session = new GameSession())
			{
				// The Copper Kettle (1200) takes every coin but the few the tutorial's sale brings in, fewer than Thrifty Lager's ingredients cost (27).
				session.Play(PastTutorial(true));
				// Exactly the Copper Kettle's price, so buying it leaves only what the sale
				// brings.
				session.EditSavedPlayer(x => x.softCash = 1200);
				string[] screens = Screens(session.Play(With(Continue, "click TopBarMenu/RightAnchor/PauseButton", OpenManageMenu(ManageItem.Equipment),
					"click EquipmentMenu/Scrollview/Table/ExpandableListItem#2/button", "wait 1", "screen", "click LowFundsModal/ButtonContainer/Button#1", "wait 1", "screen")));
				Assert.Contains("LowFundsModal/Title: Low On Funds!", screens[0]);
				Assert.Contains("LowFundsModal/ButtonContainer/Button#1/Label: Go Now", screens[0]);
				// 0 to 26: fewer coins than the 27 Thrifty Lager's ingredients cost, which is what
				// brings the offer.
				Assert.InRange(Coins(screens[0]), 0, 26);
				// Go Now: the missing Pale Malt and Ale Yeast given (3 Spring Water were left over), Thrifty Lager filled with them
				Assert.Contains("TopBarMenu/LeftAnchor/Name: Brew Thrifty Lager    1 / 3", screens[1]);
				Assert.Contains("BrewMenu/NextItemButton/Label: NEXT", screens[1]);
				// Go Now gives the ingredients: no coins change hands.
				Assert.Equal(Coins(screens[0]), Coins(screens[1]));
				List<MetaItem> items = session.Saved<DOMetaManager<MetaItem>>("-2-metaItems.bytes").array;
				// Ids 1, 3 and 4 are Pale Malt, Ale Yeast and Spring Water, by the list order
				// above.
				Assert.Equal(new[] { 1, 1, 3 }, new[] { 1, 3, 4 }.Select(id => items.Single(x => x.id == id).quantityOwned));
			}
		}

		[Fact]
		public void BatchSentToStorageGoesIntoASlotBoughtForIt()
		{
			using (var session = new GameSession())
			{
				string[] screens = Screens(session.Play(With(PastTutorial(true), BrewAgain, "wait 120", "click BatchCompleteModal/StorageButton", "wait 1", CloseTheTip, "wait 1",
					"click TopBarMenu/RightAnchor/PauseButton", "screen", "click StorageMenu/Grid/z_PurchaseTile", "wait 1", "screen", "click PurchaseStorageModal/ButtonContainer/Button#1", "wait 1", "screen",
					"click StorageMenu/Grid/StorageTile2", "wait 1", "click TransferBatchModal/ButtonContainer/Button#1", "wait 1", "screen")));
				// screens[0] is BrewAgain's own, so the storage menu opened with pause is
				// screens[1].
				Assert.Contains("StorageMenu/Grid/HoldingTile/Name: 002-A - Thrifty Lager", screens[1]);
				Assert.Contains("StorageMenu/Grid/z_PurchaseTile/Date: [ffffff]`[-]1000", screens[1]);
				// Only one slot before the purchase.
				Assert.DoesNotContain("StorageTile2", screens[1]);
				Assert.Contains("PurchaseStorageModal/ButtonContainer/Button#1/Label: Buy [ffffff]`[-]1000", screens[2]);
				// bought: a second slot, the next one twice the price
				Assert.Equal(Coins(screens[2]) - 1000, Coins(screens[3]));
				Assert.Contains("StorageMenu/Grid/StorageTile2/Label: Slot 2", screens[3]);
				Assert.Contains("StorageMenu/Grid/z_PurchaseTile/Date: [ffffff]`[-]2000", screens[3]);
				Assert.Contains("StorageMenu/Grid/HoldingTile/Name: Vacant", screens[4]);
				Assert.Contains("StorageMenu/Grid/StorageTile2/Name: 002-A - Thrifty Lager", screens[4]);
				// The slot count and the batch's slot are both checked in the save. Slot 2 is the
				// one just bought.
				Assert.Equal(2, session.SavedPlayer().storageSlots);
				Assert.Equal(2, session.Saved<DOMetaManager<MetaBeerBatch>>("-2-metaBeerBatches.bytes").array.Single(x => x.Name == "002-A").storageSlot);
			}
		}

		[Fact]
		public void RecipesAreStarredFilteredByFavouritesAndSorted()
		{
			const string Recipes = "BrewMenu/RecipesScrollview/UITable/RecipeListItem";
			using (var session = new GameSession())
			{
				// Midnight Stout bought, Thrifty Lager starred
				string[] screens = Screens(session.Play(With(PastTutorial(true), OpenMenu(TopBarItem.Brew), "click " + Stout, "wait 1", "click " + Stout + "/button", "wait 1",
					"click " + Stout + "/button", "wait 3", "click " + Recipes + "000", "wait 1", "click " + Recipes + "000/iconBg",
					"click BrewMenu/EditorButtons/StarButton", "wait 1", "screen", "click BrewMenu/EditorButtons/StarButton", "wait 1",
					"click BrewMenu/EditorButtons/SortButton/bg", "click BrewMenu/EditorButtons/SortButton/bg", "wait 1", "screen")));
				// favourites: the starred Thrifty Lager only
				Assert.Contains(Recipes + "000/iconBg: [star_filled]", screens[0]);
				Assert.Contains("BrewMenu/EditorButtons/StarSprite: [star_filled]", screens[0]);
				Assert.Equal(new[] { "Thrifty Lager" }, RecipeNames(screens[0]));
				// all of them again, by name
				Assert.Contains("BrewMenu/EditorButtons/SortButton/Label: Name\\nA->Z", screens[1]);
				Assert.Equal(new[] { "Midnight Stout", "Thrifty Lager" }, RecipeNames(screens[1]));
				// The star is kept in the save.
				Assert.True(SavedRecipe(session, 1).favorited);
			}
		}

		// The names in the brew menu's list of recipes, in order.
		static IEnumerable<string> RecipeNames(string screen)
		{
			// The name is whatever follows the first ": " of the label line.
			return screen.Split('\n').Where(x => x.StartsWith("BrewMenu/RecipesScrollview/UITable/RecipeListItem") && x.Contains("/nameLabel: ")).Select(x => x.Substring(x.IndexOf(": ") + 2));
		}

		[Fact]
		public void MouseCaughtWhileBrewingGivesCoinsOrARecipeScrap()
		{
			using (var session = new GameSession())
			{
				// A batch brewing (then saved), a mouse at each of its quality rolls instead of one in twenty.
				session.Play(With(PastTutorial(true), BrewAgain));
				var batches = session.Saved<DOMetaManager<MetaBeerBatch>>("-2-metaBeerBatches.bytes");
				// The tutorial's batch is at market. The one other batch is the one brewing;
				// Single throws if there are more.
				batches.array.Single(x => x.state != EBatchState.AtMarket).chanceToSpawnMice = 1;
				session.Save("-2-metaBeerBatches.bytes", batches);
				// Three waits give the mouse time to appear before it is clicked.
				string screen = session.Play(With(Continue, "wait 3", "click UI Root/CharacterContainer/Mouse/spriteContainer/sprite", "screen"));
				Assert.Contains("Brewing:[-] Thrifty Lager (", screen);
				// in the scene that the tutorial's reward moved the brewery to, kept by the continue
				Assert.Contains("UI Root/SceneContainer/SceneDowntown/progressBar: [progress_bar]", screen);
				// the mouse caught may reach its hole, and go with its "Eek!", before the screen; its reward stays.
				// before month 36 the rare recipe is 200 coins; Mousetrap Maibock's scraps come from scrap set 0
				string reward = Regex.Match(screen, @"/FloatingText(#\d+)?/Label: (`\d+!|Recipe #\d+ Scrap!)").Groups[2].Value;
				Assert.Contains(reward, new[] { "`25!", "`50!", "`200!", "Recipe #81 Scrap!" });
				Assert.Equal(1, session.SavedPlayer().miceCaught);
				// A scrap is counted on recipe 81 only when the reward was its scrap.
				Assert.Equal(reward == "Recipe #81 Scrap!" ? 1 : 0, SavedRecipe(session, 81).numScraps);
			}
		}

		#endregion

		#region rules

		// The host's scene in this process and a player (GameSession.InProcessPlayer), with FizMain's quality formulae.
		static void Game()
		{
			GameSession.InProcessPlayer();
			// Fresh default formulae each time, so a test that replaces them does not leave them
			// to the next.
			FizMain.Instance.qualityFormulae = new DOQualityFormulae();
		}

		// A batch of an ingredient-less recipe with four empty jobs; its one triggered effect raises the quality cap to 100000.
		static MetaBeerBatch Batch()
		{
			Game();
			// Managers are shared across tests. The check on 9501 adds this content once, however
			// many tests call Batch().
			if (MetaRecipeManager.Instance.Get(9501) == null)
			{
				MetaRecipeManager.Instance.Add(new MetaRecipe { id = 9501, Name = "Test Ale" });
				MetaEffectManager.Instance.Add(new MetaEffect { id = 9502, Name = "High Cap", addMaxQualityAllowed = 100000 });
				MetaEffectManager.Instance.Add(new MetaEffect { id = 9503, Name = "Bonus", addQuality = 10, factorQuality = 2, factorYield = 2, addXp = 100 });
				MetaEffectManager.Instance.Add(new MetaEffect { id = 9504, Name = "Low Cap", addMaxQualityAllowed = 200 });
				// One frame serves every animation of the outfit.
				CharacterAnimation still = new CharacterAnimation { frameSpriteNames = new[] { "apron_idle_1" } };
				MetaOutfitManager.Instance.Add(new MetaOutfit { id = 9505, Name = "Test Apron", idle = still, walking = still, working = still, celebrate = still });
			}
			// 9502 lifts the cap so stage quality is not cut; tests that want a cap replace the
			// array.
			var batch = new MetaBeerBatch { metaRecipeId = 9501, triggeredEffectIds = new[] { 9502 } };
			for (int job = 0; job < 4; job++)
			{
				batch.workers[job] = new BatchWorker();
			}
			return batch;
		}

		// The batch brewed to its end (every quality roll) by four brewers on the scene, paid 100 a month, with these patience, intelligence and dexterity, who then leave.
		static void Brew(MetaBeerBatch batch, params int[][] attributes)
		{
			for (int job = 0; job < 4; job++)
			{
				// attributes needs four rows of at least three values: patience, intelligence,
				// dexterity.
				int[] a = attributes[job];
				var employee = new MetaEmployee { id = 9510 + job, Name = "Brewer", outfitId = 9505, monthlySalaryBase = 100, attributes = new EmployeeAttributes { patience = a[0], intelligence = a[1], dexterity = a[2] } };
				MetaEmployeeManager.Instance.Add(employee);
				// On the staff so FizMain.GetCharacter finds them below.
				FizMain.staff.Add(new CharacterBase(employee));
				batch.workers[job].InitWorker(employee.id);
			}
			batch.FinalizeBatch();
			foreach (BatchWorker worker in batch.workers)
			{
				// Undoes the setup, so later tests see no leftover brewers with ids 9510 to 9513.
				CharacterBase brewer = FizMain.GetCharacter(worker.metaEmployeeId);
				FizMain.staff.Remove(brewer);
				UnityEngine.Object.Destroy(brewer.go);
				MetaEmployeeManager.Instance.Remove(brewer.metaEmployee);
			}
		}

		[Fact]
		public void EachStageAddsQualityByTheAttributesOfItsWorker()
		{
			MetaBeerBatch batch = Batch();
			// Here a roll comes up only at 6 points of 10 (and then always), and adds ten times its worker's average attribute.
			float[] tenTimes = Enumerable.Range(1, 10).Select(x => 10f * x).ToArray();
			FizMain.Instance.qualityFormulae = new DOQualityFormulae
			{
				accuracyFactors = Enumerable.Range(1, 10).Select(x => x == 6 ? 2f : 0f).ToArray(), powerLowerBoundFactors = tenTimes, powerUpperBoundFactors = tenTimes,
			};
			// 25 rolls a stage, whose chance is the cleaner's patience, the masher's and the fermenter's intelligence and dexterity (out of 20), the packager's dexterity.
			Brew(batch, new[] { 6, 2, 3 }, new[] { 4, 4, 8 }, new[] { 6, 1, 2 }, new[] { 10, 8, 6 });
			// Chances are 6, 4 + 8 = 12, 1 + 2 = 3 and 6, so the third stage never rolls. Averages
			// 11/3, 16/3 and 24/3 give 40, 50 and 80 a roll: 25 * 40 = 1000, 25 * 50 = 1250, 0, 25
			// * 80 = 2000.
			Assert.Equal(new[] { 25 * 40f, 25 * 50f, 0f, 25 * 80f }, batch.workers.Select(x => x.quality));
			// 1000 + 1250 + 0 + 2000 = 4250, uncut because of 9502's raised cap.
			Assert.Equal(4250, batch.quality);
		}

		[Fact]
		public void FinishedBatchTakesCraftPointsThenItsEffectsUpToTheCap()
		{
			MetaBeerBatch batch = Batch();
			batch.numTimesRolledForQuality = 100;
			foreach (BatchWorker worker in batch.workers)
			{
				worker.quality = 30;
			}
			batch.craftYield = 3;
			batch.craftQuality = 2;
			// 9502 keeps the 270 under the cap; 9503 gives the +10, the doubling and the 100 XP.
			batch.triggeredEffectIds = new[] { 9502, 9503 };
			batch.FinalizeBatch();
			// 4 * 30 + ((sqrt(8 * 2 / 0.5 + 1) - 1) / 2) * 2 = 124.7 -> 125, then (125 + 10) * 2; yield (65 + 4 * 4 / 2) * 2
			Assert.Equal(270, batch.quality);
			Assert.Equal(146f, batch.units);
			Assert.Equal(100f, batch.xp);
			// Finalizing alone puts the batch in no storage slot.
			Assert.Equal(0, batch.storageSlot);

			// Same batch under a 200 cap: the 270 is cut to 200.
			batch.triggeredEffectIds = new[] { 9504, 9503 };
			batch.FinalizeBatch();
			Assert.Equal(200, batch.quality);
		}

		[Fact]
		public void CraftPointsForYieldAreTheStaffsIngenuity()
		{
			MetaPlayer user = GameSession.InProcessPlayer();
			int[] staff = user.staffIds;
			MetaEmployeeManager.Instance.Add(new MetaEmployee { id = 9570, Name = "Tinkerer", attributes = new EmployeeAttributes { ingenuity = 3, dexterity = 9 } });
			MetaEmployeeManager.Instance.Add(new MetaEmployee { id = 9571, Name = "Inventor", attributes = new EmployeeAttributes { ingenuity = 8, patience = 9 } });
			user.staffIds = new[] { 9570, 9571 };
			// Only ingenuity counts: 3 + 8 = 11. The 9s in other attributes would show if they
			// were added.
			Assert.Equal(11, user.GetTeamCraftTotal());
			// The player is shared, so the staff and the two employees are put back.
			user.staffIds = staff;
			MetaEmployeeManager.Instance.Remove(MetaEmployeeManager.Instance.Get(9570));
			MetaEmployeeManager.Instance.Remove(MetaEmployeeManager.Instance.Get(9571));
		}

		[Fact]
		public void BatchCostsItsRecipesIngredientsAndTheSalariesOfTheMonthsItBrewed()
		{
			MetaBeerBatch batch = Batch();
			if (MetaRecipeManager.Instance.Get(9560) == null)
			{
				MetaRewardManager.Instance.Add(new MetaReward { id = 9561, Name = "Malt", softPrice = 10 });
				MetaRewardManager.Instance.Add(new MetaReward { id = 9562, Name = "Hops", softPrice = 15 });
				MetaItemManager.Instance.Add(new MetaItem { id = 9563, Name = "Malt", rewardId = 9561 });
				MetaItemManager.Instance.Add(new MetaItem { id = 9564, Name = "Hops", rewardId = 9562 });
				// Malt in two slots, Hops in one: 10 + 15 + 10 = 35.
				MetaRecipeManager.Instance.Add(new MetaRecipe { id = 9560, Name = "Costed Ale", requiredIngredients = new[] { 9563, 0, 0, 9564, 9563, 0, 0, 0, 0 } });
			}
			batch.metaRecipeId = 9560;
			// Two months back, so four brewers at 100 cost 4 * 100 * 2 = 800.
			batch.monthsAtBrewStart = FizMain.User.GetMonths() - 2;
			Brew(batch, Enumerable.Repeat(new[] { 5, 5, 5 }, 4).ToArray());
			// each slot's ingredient at its price, the wildcard slots free; four brewers at 100 a month for two months
			Assert.Equal(35, batch.supplyCost);
			Assert.Equal(800, batch.laborCost);
		}

		[Fact]
		public void GridMatchesTheRecipeWithTheMostSlotsOfItsPatternFilled()
		{
			Game();
			var twoSlots = new MetaRecipe { id = 9521, Name = "Two", requiredIngredients = new[] { 9531, 0, 0, 0, 9532, 0, 0, 0, 0 } };
			var threeSlots = new MetaRecipe { id = 9522, Name = "Three", requiredIngredients = new[] { 9531, 0, 0, 0, 9532, 0, 0, 0, 9533 } };
			MetaRecipeManager.Instance.Add(twoSlots);
			MetaRecipeManager.Instance.Add(threeSlots);
			MetaRecipeManager m = MetaRecipeManager.Instance;
			// Same ingredients in the same slots as the pattern.
			Assert.Same(twoSlots, m.MatchRecipe(new List<int> { 9531, 0, 0, 0, 9532, 0, 0, 0, 0 }));
			// an empty slot of the pattern takes any ingredient; the pattern that fills more slots wins
			Assert.Same(twoSlots, m.MatchRecipe(new List<int> { 9531, 9533, 0, 0, 9532, 0, 0, 0, 0 }));
			Assert.Same(threeSlots, m.MatchRecipe(new List<int> { 9531, 0, 0, 0, 9532, 0, 0, 0, 9533 }));
			// The same two ingredients in swapped squares match neither: position counts.
			Assert.Null(m.MatchRecipe(new List<int> { 9532, 0, 0, 0, 9531, 0, 0, 0, 0 }));

			// a new game shuffles each pattern: the same ingredients elsewhere, still matched, no two alike
			m.ShuffleRecipes();
			// Sorted, the pattern holds the same ingredients as before.
			Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 0, 9531, 9532 }, twoSlots.requiredIngredients.OrderBy(x => x));
			Assert.Same(twoSlots, m.MatchRecipe(twoSlots.requiredIngredients.ToList()));
			Assert.Same(threeSlots, m.MatchRecipe(threeSlots.requiredIngredients.ToList()));
			Assert.NotEqual(twoSlots.requiredIngredients, threeSlots.requiredIngredients);
			// Removed so later MatchRecipe calls in the shared manager do not find them.
			m.Remove(twoSlots);
			m.Remove(threeSlots);
		}

		#endregion
	}
}
