/*
 * Exercises selling in two halves. The jobs region scripts whole plays through GameSession,
 * building command arrays with With, splitting the output with Screens and reading labels by their
 * UI path, to check the terms of sale, the batch list, marketplaces, research and the seasons. The
 * rules region builds the host's scene in this process once through InProcessPlayer, registers
 * test recipes, a taste profile, a style and marketplaces under ids from 9001 up, and calls the
 * customer and marketplace methods directly with numbers small enough to trace. The rule tests
 * share the process's managers and player, so each one uses a marketplace id of its own, and some
 * of them remove their batches and reset the player's values afterwards.
 */
using System;
using System.Linq;
using MetaFiz;
using Talbedex;
using UnityEngine;
using Xunit;
using static Fiz.Tests.Commands;

namespace Fiz.Tests
{
	// Selling: the player's jobs through the host, then the rules they rest on through the game's own classes.
	public class SellingTests
	{
		#region jobs

		// The tutorial to the terms of sale of its first batch: Thrifty Lager, every craft point on quality (66 units).
		static readonly string[] TermsOfSale = TutorialToTheTermsOfSale(CraftPointsOnQuality);

		// What pops up once the tutorial ends: its last word, analytics, event and tip messages.
		static readonly string[] Dismiss = Enumerable.Repeat(new[]
		{
			TapTheTutorialText, "click AnalyticsPermissionModal/ButtonContainer/Button#1", "wait 1",
			"click AnalyticsGrantedModal/ButtonContainer/Button", CloseTheMessage, CloseTheTip, "wait 1",
		}, 3).SelectMany(x => x).ToArray();

		// 40 of the 66 units at 4 coins; the tutorial ends with the sale, analytics allowed.
		static readonly string[] Sold = With(TermsOfSale, "type TermsOfSaleMenu/Wrapper/AmountInput 40", "type TermsOfSaleMenu/Wrapper/PriceInput 4",
			BeginTheSaleAndAnswerTheAnalyticsQuestion(true), Dismiss);

		/// <summary>
		/// Opening a menu takes the same commands in every play, so these arrays are built once and
		/// spliced wherever a script needs them.
		/// </summary>
		static readonly string[] Batches = OpenMenu(TopBarItem.Batches);

		static readonly string[] Marketplaces = OpenManageMenu(ManageItem.Marketplaces);

		// The batches list's rows: ID and status, top to bottom.
		static string[] Rows(string screen)
		{
			// Keeps the lines under the batches grid that carry an ID and sorts them ordinally by
			// path, so the rows come out in grid order (0000, 0001, …). Each ID, taken after the
			// five characters of "/ID: ", is joined with the Status label of the same row, giving
			// for example "001-B In Storage".
			return screen.Split('\n').Where(x => x.StartsWith("BatchesMenu/Wrapper/Scrollview/Grid/") && x.Contains("/ID: ")).OrderBy(x => x, StringComparer.Ordinal)
				.Select(x => x.Substring(x.IndexOf("/ID: ") + 5) + " " + Label(screen, x.Substring(0, x.IndexOf("/ID: ")) + "/Status")).ToArray();
		}

		[Fact]
		public void SellABatchAndCustomersBuyIt()
		{
			using (var session = new GameSession())
			{
				// The screens, in order: 0 shows the suggested terms; 1 comes after amount 500 and
				// price -4 were typed, and shows 66 and 4; 2 comes after amount 40; 3 is the batch
				// detail after Begin; 4 follows the pop-ups; 5 is the paused marketplaces menu; 6
				// is the batch list after 30 waits; 7 is the sales tab of 001-A, reached by
				// sorting by ID and swiping.
				string[] screens = Screens(session.Play(With(TermsOfSale, "screen",
					"type TermsOfSaleMenu/Wrapper/AmountInput 500", "type TermsOfSaleMenu/Wrapper/PriceInput -4", "screen", "type TermsOfSaleMenu/Wrapper/AmountInput 40", "screen",
					"click TermsOfSaleMenu/Wrapper/BeginButton", "wait 1", "screen", "click BatchDetailModal/X", "wait 1", Dismiss, "screen", "click TopBarMenu/RightAnchor/PauseButton", Marketplaces, "screen",
					"click TopBarMenu/RightAnchor/PauseButton", "wait 20", Dismiss, "wait 10", Batches, "screen",
					"click BatchesMenu/Wrapper/IdLabel", "wait 1", "click BatchesMenu/Wrapper/Scrollview/Grid/0000", "wait 1",
					"drag BatchDetailModal/BatchDetailModalContents/DetailsLabel BatchDetailModal/BatchDetailModalContents/DetailsLabel", "wait 1", "click BatchDetailModal/BatchDetailModalContents/RightTab", "wait 1", "screen")));
				// The suggested price breaks even: the cost per unit (stock fee included) over what the commission leaves.
				Assert.Contains("TermsOfSaleMenu/Wrapper/AmountInput: 66", screens[0]);
				string info = Label(screens[0], "TermsOfSaleMenu/Wrapper/PriceInfoLabel");
				// The unit cost is the text after the marker [3287dd], up to the next '['. For
				// example, a cost of 3.4 gives ceil(3.4 / 0.9) = ceil(3.78) = 4 as the suggested
				// price.
				float cost = float.Parse(info.Substring(info.IndexOf("[3287dd]") + 8).Split('[')[0], System.Globalization.CultureInfo.InvariantCulture);
				Assert.Equal(Math.Ceiling(cost / 0.9f), int.Parse(Label(screens[0], "TermsOfSaleMenu/Wrapper/PriceInput")));
				Assert.Contains("TermsOfSaleMenu/Wrapper/AmountInput: 66", screens[1]);
				Assert.Contains("TermsOfSaleMenu/Wrapper/PriceInput: 4", screens[1]);
				Assert.Contains("Extra units will be kept in storage as batch ID 001-B.", screens[2]);
				Assert.Contains("BatchDetailModal/BatchDetailModalContents/TitleLabel: 001-A    Thrifty Lager  (Lager)", screens[3]);
				// The screen dump shows line breaks inside labels as a literal backslash-n, which
				// is why the expected fields are joined by an escaped \n.
				Assert.Contains("DetailsContentsLabel: 200\\n40\\nAt Market\\n", screens[3]);
				Assert.Contains("\\nEddy's Bodega\\n[ffffff]`[-]4\\n", screens[3]);
				Assert.Contains("BatchDetailModal/BatchDetailModalContents/SaleInfo/StockLine/AmountLabel: - 20", screens[3]);
				// Stocking the 40 units costs a fee of 20, and it is taken from the coins when the
				// sale begins.
				Assert.Equal(Coins(screens[2]) - 20, Coins(screens[3]));
				// Screen 6 comes 30 waits after screen 4 with the clock running, so the customers'
				// purchases must have raised the coins.
				Assert.True(Coins(screens[6]) > Coins(screens[4]));
				// The units stocked take their room on Eddy's shelves (200) until sold.
				Assert.Equal("[ff7825]" + (200 - 40 + int.Parse(Label(screens[5], "MarketplaceMenu/MainTabContainer/unitsSoldAmountLabel"))) + "[-] / 200",
					Label(screens[5], "MarketplaceMenu/MainTabContainer/ssaGroup/Amount"));
				// The 26 of the 66 units that were not put up for sale became a second batch in
				// storage.
				Assert.Contains("001-B In Storage", Rows(screens[6]));

				// Customers came and bought (001-A, a leftward swipe from 001-B): units sold, customers, sales and commission fill in.
				string[] sales = Label(screens[7], "BatchDetailModal/BatchDetailModalContents/DetailsContentsLabel").Split("\\n");
				Assert.Equal("Eddy's Bodega", sales[5]);
				// The details label splits into fixed fields: index 5 names the marketplace, index
				// 8 starts with the number of units sold, and index 10 holds a count that must be
				// above zero.
				Assert.True(int.Parse(sales[8].Split(' ')[0]) > 0);
				Assert.True(int.Parse(sales[10]) > 0);
				int revenue = int.Parse(Label(screens[7], "BatchDetailModal/BatchDetailModalContents/SaleInfo/SalesLine/AmountLabel").Substring(2));
				// The revenue label's first two characters are skipped before parsing. Revenue is
				// the units sold times the price of 4, so 12 units sold give 48.
				Assert.Equal(int.Parse(sales[8].Split(' ')[0]) * 4, revenue);
				// The commission is a tenth of the revenue, rounded: a revenue of 48 gives 4.8,
				// which is shown as 5.
				Assert.Equal(Math.Round(revenue * 0.1), int.Parse(Label(screens[7], "BatchDetailModal/BatchDetailModalContents/SaleInfo/ComissionLine/AmountLabel").Substring(2)));
			}
		}

		[Fact]
		public void SellFromTheMarketplaceListPickingTheBatch()
		{
			using (var session = new GameSession())
			{
				// After Sold, only 001-B is left in storage. Picking Eddy's from the marketplace
				// list opens the batch list filtered to what can be sold there. Beginning a second
				// sale at a marketplace that already has 001-A raises a warning, and its button #1
				// lets the sale go ahead.
				string[] screens = Screens(session.Play(With(Sold, Marketplaces, "click MarketplaceMenu/LeftSide/ScrollViewLeft/UITable/ExpandableListItem#1/button", "wait 1", "screen",
					"click BatchesMenu/Wrapper/Scrollview/Grid/0000", "wait 1", "click TermsOfSaleMenu/Wrapper/BeginButton", "wait 1", "screen",
					"click StockBatchMultiBatchWarningModal/ButtonContainer/Button#1", "wait 1", "screen")));
				Assert.Equal("Select Batch to sell at Eddy's Bodega", Label(screens[0], "TopBarMenu/LeftAnchor/Name"));
				Assert.Equal(new[] { "001-B In Storage" }, Rows(screens[0]));
				// The amount defaults to all 26 units left in the picked batch.
				Assert.Equal("26", Label(screens[1], "TermsOfSaleMenu/Wrapper/AmountInput"));
				Assert.Equal("Multiple Batches for Sale", Label(screens[1], "StockBatchMultiBatchWarningModal/Title"));
				Assert.Contains("BatchDetailModal/BatchDetailModalContents/TitleLabel: 001-B    Thrifty Lager  (Lager)", screens[2]);
				Assert.Contains("DetailsContentsLabel: 200\\n26\\nAt Market\\n", screens[2]);
			}
		}

		[Fact]
		public void SortPageAndOpenBatchDetails()
		{
			// One pass of this script moves a single unit from the holding area to Eddy's as a new
			// batch: the storage menu, the holding tile, the market button, the marketplace,
			// amount 1, Begin, the warning about several batches, and closing the detail.
			string[] split = With(OpenManageMenu(ManageItem.Storage), CloseTheTip, "click StorageMenu/Grid/HoldingTile", "wait 1",
				"click BatchDetailModal/BatchDetailModalContents/MarketButton", "wait 1", "click MarketplaceMenu/LeftSide/ScrollViewLeftSmall/UITable/ExpandableListItem#1/button", "wait 1",
				"type TermsOfSaleMenu/Wrapper/AmountInput 1", "click TermsOfSaleMenu/Wrapper/BeginButton", "wait 1", "click StockBatchMultiBatchWarningModal/ButtonContainer/Button#1", "wait 1",
				"click BatchDetailModal/X", "wait 1");
			using (var session = new GameSession())
			{
				// One unit at a time from the holding area, 31 batches at Eddy's and the rest in the holding area, the clock paused.
				string[] screens = Screens(session.Play(With(TermsOfSale, "type TermsOfSaleMenu/Wrapper/AmountInput 1", "click TermsOfSaleMenu/Wrapper/BeginButton", "wait 1",
					"click BatchDetailModal/X", "wait 1", Dismiss, "click TopBarMenu/RightAnchor/PauseButton", "wait 1", Enumerable.Repeat(split, 30).SelectMany(x => x).ToArray(),
					Batches, "screen", "click BatchesMenu/Pagination/ForwardButton", "wait 1", "screen", "click BatchesMenu/Pagination/BackButton", "wait 1",
					"click BatchesMenu/Wrapper/StatusLabel", "wait 1", "screen", "click BatchesMenu/Wrapper/IdLabel", "wait 1", "screen", "click BatchesMenu/Wrapper/IdLabel", "wait 1", "screen",
					"click BatchesMenu/Wrapper/Scrollview/Grid/0000", "wait 1", "screen", "click BatchDetailModal/BatchDetailModalContents/RightTab", "wait 1", "screen",
					"click BatchDetailModal/BatchDetailModalContents/FeedbackTab", "wait 1", "screen")));
				// Pages hold 30 rows: the first page lists 1-30 and the second the last two.
				Assert.Equal("1-30", Label(screens[0], "BatchesMenu/Pagination/PageLabel"));
				Assert.Equal("out of 32", Label(screens[0], "BatchesMenu/Pagination/TotalLabel"));
				Assert.Equal(30, Rows(screens[0]).Length);
				Assert.Equal("31-32", Label(screens[1], "BatchesMenu/Pagination/PageLabel"));
				Assert.Equal(2, Rows(screens[1]).Length);
				Assert.Contains("BatchesMenu/Pagination/BackButton: (button)", screens[1]);

				// By status: at market first, then the holding area; a second click turns the order round.
				string[] ascending = Rows(screens[0]).Concat(Rows(screens[1])).ToArray(), descending = Rows(screens[2]);
				Assert.EndsWith("At Market", ascending[0]);
				Assert.True(Array.FindIndex(ascending, x => x.EndsWith("In Storage")) > Array.FindLastIndex(ascending, x => x.EndsWith("At Market")));
				Assert.True(Array.FindIndex(descending, x => x.EndsWith("In Storage")) < Array.FindIndex(descending, x => x.EndsWith("At Market")));

				// By ID: descending first, then ascending.
				Assert.True(Array.FindIndex(Rows(screens[3]), x => x.StartsWith("001-C ")) < Array.FindIndex(Rows(screens[3]), x => x.StartsWith("001-B ")));
				Assert.True(Array.FindIndex(Rows(screens[4]), x => x.StartsWith("001-B ")) < Array.FindIndex(Rows(screens[4]), x => x.StartsWith("001-C ")));

				// The first batch's brew, sales and feedback tabs.
				Assert.Contains("DetailsLabel: Quality:\\nUnits:\\nStatus:\\nProfit:\\nXP:\\nBrew Yield:\\nBrew Time:\\nShelf Life:", screens[5]);
				Assert.Contains("BatchDetailModal/BatchDetailModalContents/BrewInfo/CraftQualityLabel: [C24704]11[-] Quality", screens[5]);
				Assert.Contains("DetailsLabel: Quality:\\nUnits:\\nStatus:\\nProfit:\\nXP:\\nSold By:", screens[6]);
				Assert.Contains("BatchDetailModal/BatchDetailModalContents/SaleInfo/StockLine/AmountLabel: - 20", screens[6]);
				// The feedback tab replaces both the details section and the sale info section.
				Assert.DoesNotContain("BatchDetailModal/BatchDetailModalContents/DetailsLabel", screens[7]);
				Assert.DoesNotContain("BatchDetailModal/BatchDetailModalContents/SaleInfo", screens[7]);
			}
		}

		[Fact]
		public void PullABatchFromTheMarketAndRecycleOneInStorage()
		{
			using (var session = new GameSession())
			{
				// The screens, in order: 0 is the pull modal of 001-A, which is at market; 1 is
				// its detail after the pull; 2 is the recycle modal of 001-B, which is in storage;
				// 3 is its detail after the recycle; 4 is the batch list.
				string[] screens = Screens(session.Play(With(Sold, "click TopBarMenu/RightAnchor/PauseButton", "wait 1", Batches,
					"click BatchesMenu/Wrapper/Scrollview/Grid/0000", "wait 1", "click BatchDetailModal/BatchDetailModalContents/MarketButton", "wait 1", "screen",
					"click RecycleBatchModal/ButtonContainer/Button#1", "wait 1", "screen", "click BatchDetailModal/X", "wait 1",
					"click BatchesMenu/Wrapper/Scrollview/Grid/0001", "wait 1", "click BatchDetailModal/BatchDetailModalContents/RecycleButton", "wait 1", "screen",
					"click RecycleBatchModal/ButtonContainer/Button#1", "wait 2", "screen", "click BatchDetailModal/X", "wait 1", "screen")));
				Assert.Equal("Pull Remaining Stock?", Label(screens[0], "RecycleBatchModal/Title"));
				Assert.Contains("DetailsContentsLabel: 200\\n40\\nRemoved\\n", screens[1]);
				Assert.Equal("Recycle This Batch?", Label(screens[2], "RecycleBatchModal/Title"));
				// each modal's refund is paid
				foreach (int i in new[] { 0, 2 })
				{
					string message = Label(screens[i], "RecycleBatchModal/Message");
					// The refund is the number after the marker [00610c], up to the next '['. The
					// coins gained may differ from it by one either way: a refund of 26 from 150
					// coins passes with 175 to 177 coins after.
					int refund = int.Parse(message.Substring(message.IndexOf("[00610c]") + 8).Split('[')[0]);
					Assert.InRange(Coins(screens[i + 1]) - Coins(screens[i]) - refund, -1, 1);
				}
				// Recycling marks 001-B as Removed, and its detail still reports its 26 units.
				Assert.Contains("DetailsContentsLabel: 200\\n26\\nRemoved\\n", screens[3]);
				Assert.Contains("001-B Removed", Rows(screens[4]));
				Assert.Contains("001-A Removed", Rows(screens[4]));
			}
		}

		[Fact]
		public void BuyTheRightsToALockedMarketplace()
		{
			using (var session = new GameSession())
			{
				// Item #3 is selected first, and then its button buys the rights for 800 coins.
				string[] screens = Screens(session.Play(With(NewGame, Marketplaces, "screen",
					"click MarketplaceMenu/LeftSide/ScrollViewLeft/UITable/ExpandableListItem#3", "wait 1", "click MarketplaceMenu/LeftSide/ScrollViewLeft/UITable/ExpandableListItem#3/button", "wait 2", "screen")));
				Assert.Equal("Jacqueline's Taproom", Label(screens[0], "MarketplaceMenu/LeftSide/ScrollViewLeft/UITable/ExpandableListItem#3/nameLabel"));
				Assert.Equal("To Purchase", Label(screens[0], "MarketplaceMenu/LeftSide/ScrollViewLeft/UITable/ExpandableListItem#3/statusLabel"));
				Assert.Equal("SELL", Label(screens[1], "MarketplaceMenu/LeftSide/ScrollViewLeft/UITable/ExpandableListItem#3/button/Label"));
				Assert.Equal(Coins(screens[0]) - 800, Coins(screens[1]));

				// Saved: after a restart it is listed as owned, after the ones owned before.
				screens = Screens(session.Play(With(Continue, Marketplaces, "screen")));
				Assert.Equal("Jacqueline's Taproom", Label(screens[0], "MarketplaceMenu/LeftSide/ScrollViewLeft/UITable/ExpandableListItem#3/nameLabel"));
				Assert.DoesNotContain("ExpandableListItem#3/statusLabel", screens[0]);
				// The 200 coins after the restart are what remained after the 800 were paid, so
				// the payment was saved as well as the rights.
				Assert.Equal(200, Coins(screens[0]));
			}
		}

		[Fact]
		public void ResearchAMarketplaceOverItsMonth()
		{
			using (var session = new GameSession())
			{
				// Research is chosen and paid for while the clock is paused. The clock is then
				// started, and 45 and then 10 waits, each followed by the pop-ups, carry play past
				// the four weeks before the customer and competition tabs are read.
				string[] screens = Screens(session.Play(With(Sold, "click TopBarMenu/RightAnchor/PauseButton", Marketplaces, "click MarketplaceMenu/ResearchButton", "wait 1",
					"click MarketResearchModal/MarketResearchModalContents/OptionGroup1/2", "click MarketResearchModal/MarketResearchModalContents/OptionGroup2/3",
					"click MarketResearchModal/MarketResearchModalContents/OptionGroup3/3", "wait 1", "screen", "click MarketResearchModal/MarketResearchModalContents/ResearchButton", "wait 2", "screen",
					"click UI Root/Camera/PauseButton", "wait 45", Dismiss, "wait 10", Dismiss, "click MarketplaceMenu/MiddleTab", "wait 1", "screen", "click MarketplaceMenu/RightTab", "wait 1", "screen")));
				Assert.Equal("Over 4 weeks, sample 12 customers and competitors' beers to learn everything there is to know.", Label(screens[0], "MarketResearchModal/MarketResearchModalContents/SummaryLabel"));
				Assert.Equal("Research `500", Label(screens[0], "MarketResearchModal/MarketResearchModalContents/ResearchButton/Label"));
				// Radio groups: the default unchecks the tutorial's Instant, and a tap on the checked box leaves it checked.
				Assert.Equal("[ ]", Label(screens[0], "MarketResearchModal/MarketResearchModalContents/OptionGroup3/1"));
				Assert.Equal("[x]", Label(screens[0], "MarketResearchModal/MarketResearchModalContents/OptionGroup3/3"));
				Assert.Equal(Coins(screens[0]) - 500, Coins(screens[1]));
				Assert.StartsWith("Researching Until M", Label(screens[1], "MarketplaceMenu/ResearchButton/Label"));

				Assert.Equal("Do Research", Label(screens[2], "MarketplaceMenu/ResearchButton/Label"));
				// Once the research is done, the customer tab shows budget estimates inside the
				// marketplace's own budget range of 6 to 14.
				Assert.InRange(int.Parse(Label(screens[2], "MarketplaceMenu/CustomersTabContainer/Scrollview/budgetLowLabel")), 6, 14);
				Assert.InRange(int.Parse(Label(screens[2], "MarketplaceMenu/CustomersTabContainer/Scrollview/budgetHighLabel")), 6, 14);
				// The quantities of the sampled customer profiles add up to the 12 customers that
				// the chosen option promised.
				Assert.Equal(12, screens[2].Split('\n').Where(x => x.StartsWith("MarketplaceMenu/CustomersTabContainer/Scrollview/ProfilesTable/") && x.Contains("/QuantityLabel: "))
					.Sum(x => int.Parse(x.Substring(x.IndexOf(": ") + 2))));
				Assert.Matches("^[12] Competitors? Total$", Label(screens[3], "MarketplaceMenu/CompetitionTabContainer/Scrollview/NumCompetitorsLabel"));
				Assert.StartsWith("New competitors will be stocked in ", Label(screens[3], "MarketplaceMenu/CompetitionTabContainer/Scrollview/RestockLabel"));

				// What it found lies within Eddy's ranges (budgets 6 to 14, thirsts 5 to 20) and each competitor's qualities.
				MetaMarketplace eddy = session.Saved<DOMetaManager<MetaMarketplace>>("-2-metaMarketplaces.bytes").array.Single(x => x.id == 26);
				MarketplaceResearchData found = eddy.researchData;
				Assert.InRange(found.budgetAvg, found.budgetMin, found.budgetMax);
				Assert.InRange(found.thirstMin, 5f, found.thirstAvg);
				Assert.InRange(found.thirstMax, found.thirstAvg, 20f);
				foreach (MarketplaceCompetitorBatch competitor in eddy.competitiveBatches)
				{
					Assert.InRange(competitor.researchMinQuality, competitor.qualityRangeMin, competitor.researchAvgQuality);
					Assert.InRange(competitor.researchMaxQuality, competitor.researchAvgQuality, competitor.qualityRangeMax);
				}
			}
		}

		[Fact]
		public void PastSalesOfAMarketplace()
		{
			using (var session = new GameSession())
			{
				string[] screens = Screens(session.Play(With(Sold, Marketplaces, "screen", "click MarketplaceMenu/PastSalesButton", "wait 1", "screen")));
				Assert.Equal("Previous Sales at Eddy's Bodega", Label(screens[1], "TopBarMenu/LeftAnchor/Name"));
				Assert.Single(Rows(screens[1]));
				Assert.StartsWith("001-A ", Rows(screens[1])[0]);
			}
		}

		[Fact]
		public void MarketplacesOpenAndCloseWithTheirMonthsAndCompetitorsRestock()
		{
			// A month step is 34 waits followed by the pop-ups. Screen 0 is Y1 M3, screen 2 comes
			// two steps later, and screens 3 and 4 come ten steps after that, about a year on.
			string[] month = With(new[] { "wait 34" }, Dismiss);
			using (var session = new GameSession())
			{
				string[] screens = Screens(session.Play(With(Sold, Marketplaces, "click MarketplaceMenu/RightTab", "wait 1", "screen",
					"click MarketplaceMenu/LeftSide/ScrollViewLeft/UITable/ExpandableListItem#2", "wait 1", "click MarketplaceMenu/LeftTab", "wait 1", "screen",
					month, month, "screen", Enumerable.Repeat(month, 10).SelectMany(x => x).ToArray(), "screen",
					"click MarketplaceMenu/LeftSide/ScrollViewLeft/UITable/ExpandableListItem#1", "wait 1", "click MarketplaceMenu/RightTab", "wait 1", "screen")));
				Assert.Contains("Y1 M3 ", Label(screens[0], "TopBarMenu/RightAnchor/Status"));
				// The months until the competitors restock lie between 0 and the 9-month interval.
				Assert.InRange(RestockMonths(screens[0]), 0f, 9f);
				Assert.Equal("Spring Beer Garden", Label(screens[1], "MarketplaceMenu/LeftSide/ScrollViewLeft/UITable/ExpandableListItem#2/nameLabel"));
				Assert.StartsWith("This marketplace will close in ", Label(screens[1], "MarketplaceMenu/MainTabContainer/OpenLabel"));
				Assert.Equal("Spring Beer Garden: (Closed)", Label(screens[2], "MarketplaceMenu/LeftSide/ScrollViewLeft/UITable/ExpandableListItem#2/nameLabel"));
				Assert.StartsWith("This marketplace will open in ", Label(screens[2], "MarketplaceMenu/MainTabContainer/OpenLabel"));
				// Y2 M2 to M4 all pass, since the month steps do not end on an exact month
				// boundary.
				Assert.Matches("Y2 M[234] ", Label(screens[3], "TopBarMenu/RightAnchor/Status"));
				Assert.Equal("Spring Beer Garden", Label(screens[3], "MarketplaceMenu/LeftSide/ScrollViewLeft/UITable/ExpandableListItem#2/nameLabel"));

				// A year on, Eddy's competitors have restocked (every 9 months): the next restock is ahead again.
				Assert.InRange(RestockMonths(screens[4]), 0.01f, 9f);
			}
		}

		static float RestockMonths(string screen)
		{
			string label = Label(screen, "MarketplaceMenu/CompetitionTabContainer/Scrollview/RestockLabel");
			// The seventh word of the restock label is the number of months: "New competitors will
			// be stocked in 4.5 months" gives 4.5, parsed with the invariant culture so that '.'
			// is the decimal point.
			return float.Parse(label.Split(' ')[6], System.Globalization.CultureInfo.InvariantCulture);
		}

		#endregion

		#region rules

		// The game's classes in this process: the host's scene (FizMain and its formulae), a player with 1000 coins, a recipe of style 1 and a marketplace.
		static MetaMarketplace Market(int id)
		{
			// The coins are set to 1000 on every call, because all the rule tests share one player
			// in this process.
			GameSession.InProcessPlayer().softCash = 1000;
			// A new default set of sale formulae replaces whatever the scene held, so every rule
			// test starts from the same formulae.
			FizMain.Instance.batchSaleFormulae = new DOBatchSaleFormulae();
			// The check on recipe 9001 runs these registrations only once per process: the recipe,
			// taste profile 9002 and style 9003, with the profile and style managers added to the
			// factory.
			if (MetaRecipeManager.Instance.Get(9001) == null)
			{
				MetaRecipeManager.Instance.Add(new MetaRecipe { id = 9001, Name = "Test Lager", styleId = 1 });
				MetaTasteProfileManager.Instance.Add(new MetaTasteProfile { id = 9002, styleId = 1, desiredFlavors = new[] { 1 }, addedBudget = 2 });
				MetaFactory.Instance.Add(MetaTasteProfileManager.Instance);
				MetaStyleManager.Instance.Add(new MetaStyle { id = 9003, Name = "Test Style" });
				MetaFactory.Instance.Add(MetaStyleManager.Instance);
			}
			// Every rule market has the score range 50 to 150, a 10% commission and 100 of its 200
			// stock places free, and no competitors until a test gives it some.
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
			// The batch is AtMarket at m, both as its current and its original marketplace, so the
			// customer and recycling code treat it as on sale there.
			return new MetaBeerBatch
			{
				metaRecipeId = 9001, quality = quality, flavors = new[] { 1 }, supplyCost = 100, laborCost = 0,
				units = 100, unitsYield = 100, unitsRemaining = 100, salePrice = salePrice, metaMarketplaceId = m.id,
				originalMetaMarketplaceId = m.id, state = EBatchState.AtMarket,
			};
		}

		static MetaCustomer Customer(int styleId, int budget, float thirst)
		{
			// The customer's profile has the id 9002 of the registered profile, an added budget of
			// 2 and flavour 1, which matches the batch's flavour.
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
			// A customer of another style swaps the +100 for -65.
			Assert.Equal(100 - 65 + 30 - 20, mismatched, 3);
			float dearer = Customer(1, 10, 10).EvaluateBatch(Batch(m, 100, 4), m, ref couldNotAfford, ref refused);
			// A price of 4 is a markup of 2.5 over the pivot: 100 × 2.5 × 0.4 = 100 is taken off.
			Assert.Equal(100 + 100 + 30 - 100, dearer, 3);
			Assert.False(couldNotAfford);

			// The taste profile's added budget counts only for its own style.
			Assert.Equal(0, Customer(2, 10, 10).EvaluateBatch(Batch(m, 100, 11), m, ref couldNotAfford, ref refused));
			Assert.True(couldNotAfford);
			couldNotAfford = false;
			// The same price fits a customer of style 1, whose budget is 10 + 2 = 12.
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
			// Three units sold at 3 bring 9 in revenue, the 10% commission takes 0.9, and the
			// player receives 8.1. The three units also free three stock places, so 100 becomes
			// 103.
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
			// With no competitors, the customer picks the batch and drinks two units, a thirst of
			// 10 at 5 each. With the gossip chance at 1, gossip id 3 is counted once.
			MarketplaceManager.Instance.AddBatchForSale(m.id, batch);

			FizMain.User.gossipChance = 1f;
			Assert.True(Customer(1, 10, 10).Shop(m));
			Assert.Equal(1, batch.numTimesChosenByCustomer);
			Assert.Equal(98, batch.unitsRemaining);
			Assert.Equal(1, batch.gossipCountsByGossipId[3]);

			// A competitor of the same style with quality 400 outscores the batch of quality 60.
			// The batch is counted as lost, sells nothing more and keeps its gossip 3 count, while
			// one gossip id from 9 to 17 is added.
			m.competitiveBatches = new[] { new MarketplaceCompetitorBatch { styleId = 1, markup = 1.5f, qualityRangeMin = 400, qualityRangeMax = 400 } };
			Assert.True(Customer(1, 10, 10).Shop(m));
			Assert.Equal(1, batch.numTimesLostToCompetitor);
			Assert.Equal(98, batch.unitsRemaining);
			Assert.Equal(1, batch.gossipCountsByGossipId[3]);
			Assert.Contains(batch.gossipCountsByGossipId.Keys, x => x >= 9 && x <= 17);
			// The gossip chance is set to 0.08 and the batch is taken off sale, so that later
			// tests in this process meet neither.
			FizMain.User.gossipChance = 0.08f;
			MarketplaceManager.Instance.RemoveBatchForSale(m.id, batch);

			m = Market(9110);

			// A batch over the budget, then one within it that scores below zero (another style, poor, marked up): the customer buys the second.
			MetaBeerBatch dear = Batch(m, 100, 11), poor = Batch(m, 10, 4);
			MarketplaceManager.Instance.AddBatchForSale(m.id, dear);
			MarketplaceManager.Instance.AddBatchForSale(m.id, poor);
			// The customer buys the poor batch, and the dear batch is not counted as unaffordable.
			Assert.True(Customer(2, 10, 10).Shop(m));
			Assert.Equal(1, poor.numTimesChosenByCustomer);
			Assert.Equal(0, dear.numTimesCouldNotBeAffordedByCustomer);

			// A lager drinker who takes nothing else refuses a stout, then buys the lager beside it.
			MetaBeerBatch stout = Batch(m, 100, 2), lager = Batch(m, 100, 2);
			if (MetaRecipeManager.Instance.Get(9004) == null)
			{
				MetaRecipeManager.Instance.Add(new MetaRecipe { id = 9004, Name = "Test Stout", styleId = 2 });
			}
			// Recipe 9004 has style 2, which makes this batch the stout.
			stout.metaRecipeId = 9004;
			MarketplaceManager.Instance.RemoveBatchForSale(m.id, dear);
			MarketplaceManager.Instance.RemoveBatchForSale(m.id, poor);
			MarketplaceManager.Instance.AddBatchForSale(m.id, stout);
			MarketplaceManager.Instance.AddBatchForSale(m.id, lager);
			MetaCustomer lagerDrinker = Customer(1, 10, 10);
			// requiresStyleToMatch makes this style-1 customer pass over the stout. Buying the
			// lager then leaves its bought-nothing count at zero.
			lagerDrinker.tasteProfile.requiresStyleToMatch = true;
			Assert.True(lagerDrinker.Shop(m));
			Assert.Equal(1, lager.numTimesChosenByCustomer);
			Assert.Equal(0, lager.numTimesCustomerBoughtNothing);
			MarketplaceManager.Instance.RemoveBatchForSale(m.id, stout);
			MarketplaceManager.Instance.RemoveBatchForSale(m.id, lager);
		}

		[Fact]
		public void MarketplaceMonthServesCustomersAndTakesOffSoldOutAndExpiredBatches()
		{
			MetaMarketplace m = Market(9109);
			m.isOpen = true;
			// The restock is set so far ahead that it never comes due, and every customer is the
			// same: budget 10, thirst 10, profile 9002.
			m.nextCompetitorRestockMonths = float.MaxValue;
			m.customersPerMonth = 20;
			m.customerBudgetMin = m.customerBudgetMax = 10;
			m.customerThirstMin = m.customerThirstMax = 10;
			m.weightedCustomerTasteProfiles = new[] { new MetaTasteProfileQuantityPair { Id = 9002, quantity = 1 } };
			float now = FizMain.User.GetMonths();
			MetaBeerBatch selling = Batch(m, 100, 2), expired = Batch(m, 50, 2), soldOut = Batch(m, 100, 2);
			selling.shelfLifeMonths = expired.shelfLifeMonths = soldOut.shelfLifeMonths = 2;
			selling.monthsAtSaleStart = soldOut.monthsAtSaleStart = now;
			// A shelf life of 2 months with a sale start 3 months ago puts "expired" past its
			// life. soldOut has no units left.
			expired.monthsAtSaleStart = now - 3;
			soldOut.unitsRemaining = 0;
			foreach (MetaBeerBatch b in new[] { selling, expired, soldOut })
			{
				MarketplaceManager.Instance.AddBatchForSale(m.id, b);
			}

			// A tenth of a month holds two customers (one every 1/20 month); each drinks two units.
			m.accumulatedTime = 0.101f;
			// UpdateClient spends whole customer intervals of 1/20 month from accumulatedTime:
			// 0.101 − 2 × 0.05 = 0.001 is carried over to the next update.
			m.UpdateClient();
			Assert.Equal(2, selling.numTimesChosenByCustomer);
			Assert.Equal(96, selling.unitsRemaining);
			Assert.Equal(0.001f, m.accumulatedTime, 4);
			Assert.Equal(EBatchState.Expired, expired.state);
			// The expired batch gets a recycling refund of 100 units × a supply cost of 1 × 0.65 =
			// 65.
			Assert.Equal(65f, expired.recyclingRevenue, 3);
			Assert.Equal(EBatchState.SoldOut, soldOut.state);
			// Only the batch that is still selling stays listed. The sold-out and expired batches
			// have been taken off sale.
			Assert.Equal(new[] { selling }, m.GetBatchesForSale());

			// Closing discards what is left.
			m.Close();
			Assert.False(m.isOpen);
			Assert.Equal(EBatchState.Expired, selling.state);
			Assert.Empty(m.GetBatchesForSale());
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
			// The restock is due half a month from now, so this update adds no competitors.
			m.nextCompetitorRestockMonths = now + 0.5f;

			m.UpdateClient();
			Assert.Empty(m.competitiveBatches);

			m.nextCompetitorRestockMonths = now;
			m.UpdateClient();
			// Once the restock is due, it adds 2 or 3 competitors of style 9003. Their markups lie
			// within 1.2 to 1.6, their minimum qualities within 50 to 100 and their maximum
			// qualities within 100 to 150.
			Assert.InRange(m.competitiveBatches.Length, 2, 3);
			foreach (MarketplaceCompetitorBatch c in m.competitiveBatches)
			{
				Assert.Equal(9003, c.styleId);
				Assert.InRange(c.markup, 1.2f, 1.6f);
				Assert.InRange(c.qualityRangeMin, 50f, 100f);
				Assert.InRange(c.qualityRangeMax, 100f, 150f);
			}
			// The next restock moves one full restock interval of the player past now.
			Assert.Equal(now + FizMain.User.marketplaceRestockIntervalMonths, m.nextCompetitorRestockMonths);

			// A market with no competitor styles (as Your Bodega) restocks none, and waits for its next month all the same.
			m.weightedPossibleCompetitionBatches = new MetaStyleQuantityPair[0];
			m.nextCompetitorRestockMonths = now;
			m.UpdateClient();
			Assert.Empty(m.competitiveBatches);
			Assert.Equal(now + FizMain.User.marketplaceRestockIntervalMonths, m.nextCompetitorRestockMonths);
		}

		[Fact]
		public void RecyclingRefundsSupplyCostOfUnitsLeft()
		{
			MetaMarketplace m = Market(9104);
			MetaBeerBatch batch = Batch(m, 60, 2);
			// Only the units remaining count: 40 units × a supply cost of 1 per unit × 0.65 = 26.
			batch.unitsRemaining = 40;
			// 100 supply over a yield of 100, for 40 units, at the recycling factor 0.65.
			Assert.Equal(26f, batch.GetCurrentRecyclingValue(), 3);
		}

		[Fact]
		public void SeasonalMarketplaceOpensInItsMonths()
		{
			MetaMarketplace summer = new MetaMarketplace { id = 9105, openMonth = 5, closeMonth = 9 };
			// Month 9 itself is still open, but 4.9 and 9.5 are not.
			Assert.False(summer.ShouldBeOpen(4.9f));
			Assert.True(summer.ShouldBeOpen(5f));
			Assert.True(summer.ShouldBeOpen(9f));
			Assert.False(summer.ShouldBeOpen(9.5f));
			Assert.True(summer.IsSeasonalMarketplace());

			// A close month below the open month wraps over the end of the year: 12.5 and 2 are
			// open, 6 is closed.
			MetaMarketplace winter = new MetaMarketplace { id = 9106, openMonth = 11, closeMonth = 3 };
			Assert.True(winter.ShouldBeOpen(12.5f));
			Assert.True(winter.ShouldBeOpen(2f));
			Assert.False(winter.ShouldBeOpen(6f));

			// A marketplace with no months set is not seasonal and is open all year.
			MetaMarketplace always = new MetaMarketplace { id = 9107 };
			Assert.False(always.IsSeasonalMarketplace());
			Assert.True(always.ShouldBeOpen(1f) && always.ShouldBeOpen(12.9f));
		}

		#endregion
	}
}
