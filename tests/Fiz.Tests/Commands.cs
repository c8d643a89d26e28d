using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Fiz.Tests
{
	/// <summary>The items of the top bar's dropdown, in their order.</summary>
	public enum TopBarItem
	{
		/// <summary>
		/// Values start at 1 because OpenMenu uses them as the dropdown's "#n" item index.
		/// Reordering or inserting a member shifts every later menu's click.
		/// </summary>
		Brew = 1,
		Manage,
		Batches,
		Challenges,
		Events,
		Options,
		Extras,
		Exit,
	}

	/// <summary>The options of the Manage menu's grid, in their order.</summary>
	public enum ManageItem
	{
		/// <summary>
		/// Used as the Manage grid's "SubMenuOption#n" index, so these also start at 1 and follow
		/// the grid's order.
		/// </summary>
		ViewStaff = 1,
		HireStaff,
		Marketplaces,
		Equipment,
		Storage,
	}

	/// <summary>
	/// What the tests type into the game (the host's commands, in the sequences that the player's jobs share) and how they read
	/// what it prints back (the output of `screen`).
	/// </summary>
	public static class Commands
	{
		#region commands

		public const string TapTheTutorialText = "click UI Root/TutorialContainer/TutorialText/Button";
		public const string CloseTheMessage = "click MessageModal/Wrapper/ButtonContainer/Button";
		public const string CloseTheTip = "click TipModal/ButtonContainer/Button";
		/// <summary>
		/// Not a command but the middle of a button path: SpendTheCraftPoints makes
		/// "BrewMenu/Review/CraftItemYield/PlusButton" from it.
		/// </summary>
		public const string CraftPointsOnYield = "ItemYield";
		public const string CraftPointsOnQuality = "ItemQuality";

		/// <summary>Past the splash to the title screen's save slots.</summary>
		public static readonly string[] OpenTheSaveSlots = { "wait 3", "click TitleScreen/Panel/Titles/TapToBeginLabel", "wait 1" };

		/// <summary>A new game "Fizzco" in slot 1, through the intro, with the second character chosen: the tutorial starts.</summary>
		public static readonly string[] NewGame = With(OpenTheSaveSlots, "click TitleScreen/Panel/Buttons/Game1", "wait 1",
			"type EnterTextModal/EnterTextModalContents Fizzco", "wait 60", "click HireMenu/NextItemButton", "wait 1", "click HireMenu/HireButton", "wait 5");

		/// <summary>The game in slot 1 continued (the first commands of a restart on the same saves).</summary>
		public static readonly string[] Continue = With(OpenTheSaveSlots, "click TitleScreen/Panel/Buttons/Game1", "wait 5");

		/// <summary>The four jobs dragged in turn onto these employees (by default each onto the employee below it).</summary>
		public static string[] DragTheJobsOnto(int[] employees = null)
		{
			// Job i+1 goes onto employee e, so the array's length is the number of drags. For
			// example { 2, 1, 3, 4 } swaps the first two jobs' employees.
			return (employees ?? new[] { 1, 2, 3, 4 }).Select((e, i) => string.Format(
				"drag BrewMenu/JobAssignment/Jobs/Grid/JobEmployeeItem#{0}/square BrewMenu/JobAssignment/Employees/Grid/JobEmployeeItem#{1}/square", i + 1, e)).ToArray();
		}

		/// <summary>The message that comes up once the tutorial is over (of the event that its challenge opened), closed.</summary>
		public static readonly string[] CloseTheTutorialsLastMessage = { "wait 3", CloseTheMessage, "wait 1" };

		/// <summary>From the tutorial's brew: the batch complete and sent to market, an instant research of Eddy's Bodega, the terms of sale there.</summary>
		public static readonly string[] TheTutorialsBrewToTheTermsOfSale = { TapTheTutorialText, "wait 120", CloseTheTip, "wait 1",
			"click BatchCompleteModal/MarketButton", "wait 5", "click MarketplaceMenu/ResearchButton", "wait 1",
			"click MarketResearchModal/MarketResearchModalContents/OptionGroup3/1", "wait 1", "click MarketResearchModal/MarketResearchModalContents/ResearchButton", "wait 1",
			"click MarketplaceMenu/LeftSide/ScrollViewLeftSmall/UITable/ExpandableListItem#1/button", "wait 1" };

		/// <summary>The tutorial's two texts about a page of the brew menu, tapped through.</summary>
		static readonly string[] TapThroughTheTutorialTexts = { TapTheTutorialText, "wait 1", TapTheTutorialText, "wait 1" };

		public static string[] OpenMenu(TopBarItem item)
		{
			// For example TopBarItem.Batches clicks "TopBarDropdownItem#3".
			return new[] { "click TopBarMenu/RightAnchor/MainButton", "wait 1", "click TopBarMenu/RightAnchor/Dropdown/TopBarDropdownItem#" + (int)item, "wait 1" };
		}

		public static string[] OpenManageMenu(ManageItem item)
		{
			// The Manage menu opens first. ManageItem.Storage then clicks "SubMenuOption#5".
			return With(OpenMenu(TopBarItem.Manage), "click ManageMenu/Grid/SubMenuOption#" + (int)item, "wait 1");
		}

		/// <summary>The brew menu opened, Thrifty Lager viewed and filled (what is missing bought), on to its jobs.</summary>
		public static string[] ThriftyLagerToItsJobs()
		{
			// The recipe is clicked twice: the first click views it, the second fills it, and the
			// purchase modal buys what is missing.
			return With(OpenMenu(TopBarItem.Brew), "click BrewMenu/RecipesScrollview/UITable/RecipeListItem000/button", "wait 1",
				"click BrewMenu/RecipesScrollview/UITable/RecipeListItem000/button", "wait 1", "click PurchaseIngredientsModal/ButtonContainer/Button#1", "wait 1",
				"click BrewMenu/NextItemButton", "wait 1");
		}

		/// <summary>On the brew menu's review: the 11 craft points of a brew all on yield or all on quality.</summary>
		public static string[] SpendTheCraftPoints(string craftPointsOn)
		{
			// Eleven clicks on one plus button. CraftPointsOnQuality gives
			// ".../CraftItemQuality/PlusButton" eleven times.
			return Enumerable.Repeat("click BrewMenu/Review/Craft" + craftPointsOn + "/PlusButton", 11).ToArray();
		}

		/// <summary>Thrifty Lager to the brew menu's review: filled, the jobs onto the employees (see DragTheJobsOnto), the craft points spent; in the tutorial its texts are tapped through.</summary>
		public static string[] ThriftyLagerToItsReview(string craftPointsOn, bool inTheTutorial, int[] employees = null)
		{
			// An empty array, not null: With would turn a null part into a null command.
			string[] tutorialTexts = inTheTutorial ? TapThroughTheTutorialTexts : new string[0];
			// The tutorial texts come twice, once on the jobs page and once on the review page.
			return With(ThriftyLagerToItsJobs(), tutorialTexts, DragTheJobsOnto(employees), "click BrewMenu/NextItemButton", "wait 1", tutorialTexts, SpendTheCraftPoints(craftPointsOn));
		}

		public static string[] BrewThriftyLager(string craftPointsOn, bool inTheTutorial, int[] employees = null)
		{
			return With(ThriftyLagerToItsReview(craftPointsOn, inTheTutorial, employees), "click BrewMenu/Review/BrewButton", "wait 1");
		}

		/// <summary>
		/// A new game through the tutorial's brew of Thrifty Lager, its batch complete and sent to market, an instant research of Eddy's Bodega,
		/// to the terms of sale there.
		/// </summary>
		public static string[] TutorialToTheTermsOfSale(string craftPointsOn)
		{
			return With(NewGame, BrewThriftyLager(craftPointsOn, true), TheTutorialsBrewToTheTermsOfSale);
		}

		/// <summary>On the terms of sale: the sale begun, the tutorial's last text, and its question on analytics allowed (1000 coins) or refused twice.</summary>
		public static string[] BeginTheSaleAndAnswerTheAnalyticsQuestion(bool allowAnalytics)
		{
			// Allowing takes Button#1 and one more modal. Refusing takes Button#2 twice, because
			// the question is asked again.
			return With("click TermsOfSaleMenu/Wrapper/BeginButton", "wait 1", "click BatchDetailModal/X", "wait 1", TapTheTutorialText, "wait 1", allowAnalytics
				? new[] { "click AnalyticsPermissionModal/ButtonContainer/Button#1", "wait 1", "click AnalyticsGrantedModal/ButtonContainer/Button", "wait 1" }
				: new[] { "click AnalyticsPermissionModal/ButtonContainer/Button#2", "wait 1", "click AnalyticsRefusedModal/ButtonContainer/Button#2", "wait 1",
					"click AnalyticsRefusedAgainModal/ButtonContainer/Button", "wait 1" });
		}

		/// <summary>A new game with the tutorial played to its end (craft points on yield) and its last message closed: the staff menus and the pause button are open.</summary>
		public static string[] PastTutorial(bool allowAnalytics)
		{
			return With(TutorialToTheTermsOfSale(CraftPointsOnYield), BeginTheSaleAndAnswerTheAnalyticsQuestion(allowAnalytics), CloseTheTutorialsLastMessage);
		}

		/// <summary>The parts one after another: each a command or a sequence of them.</summary>
		public static string[] With(params object[] parts)
		{
			// Each part must be a string or a string[]; any other type throws
			// InvalidCastException. Order is kept.
			return parts.SelectMany(x => x as string[] ?? new[] { (string)x }).ToArray();
		}

		#endregion

		#region what the screens show

		/// <summary>Each `screen` of a play: it starts with the UI root (where the staff walk), the first root drawn.</summary>
		public static string[] Screens(string output)
		{
			// Splits where a line starting "UI Root/" follows a line that does not, so a run of UI
			// Root lines stays in one screen. Text before the first screen is dropped.
			return Regex.Split(output, @"(?<=^|\n)(?<!UI Root/[^\n]*\n)(?=UI Root/)").Where(x => x.StartsWith("UI Root/")).ToArray();
		}

		/// <summary>The value shown at the path on the screen.</summary>
		public static string Label(string screen, string path)
		{
			// The ": " after the path keeps a longer path that starts with it from matching. If
			// the path appears several times the last line wins. If it appears nowhere, Last
			// throws.
			return screen.Split('\n').Last(x => x.StartsWith(path + ": ")).Substring(path.Length + 2).Trim();
		}

		/// <summary>The coins on the top bar of the screen (of the first screen in the output).</summary>
		public static int Coins(string screen)
		{
			// Regex.Match finds only the first status line, so the first screen in the text
			// counts. Without a match, int.Parse gets "" and throws.
			return int.Parse(Regex.Match(screen, "TopBarMenu/RightAnchor/Status: .*`(\\d+)").Groups[1].Value);
		}

		/// <summary>The top bar's month count (12 a year).</summary>
		public static int Month(string screen)
		{
			Match m = Regex.Match(screen, @"TopBarMenu/RightAnchor/Status: .*Y(\d+) M(\d+)");
			// Y1 M3 gives 1*12 + 3 = 15, so months compare across years.
			return int.Parse(m.Groups[1].Value) * 12 + int.Parse(m.Groups[2].Value);
		}

		/// <summary>Asserts that the lines appear in the output in this order; returns the output after the last.</summary>
		public static string InOrder(string output, params string[] lines)
		{
			foreach (string line in lines)
			{
				// Each line is searched only after the previous one's match, so a line that
				// appears only earlier fails the assertion.
				int at = output.IndexOf(line, StringComparison.Ordinal);
				Assert.True(at >= 0, "Missing in order: " + line);
				output = output.Substring(at + line.Length);
			}
			return output;
		}

		/// <summary>The screen (from its top bar's status on) that shows the text.</summary>
		public static string ScreenWith(string output, string text)
		{
			int at = output.IndexOf(text, StringComparison.Ordinal);
			// The text must appear after some status line; otherwise start is -1 and Substring
			// throws. The screen runs to the next status line or to the end of the output.
			int start = output.LastIndexOf("TopBarMenu/RightAnchor/Status", at, StringComparison.Ordinal);
			int end = output.IndexOf("TopBarMenu/RightAnchor/Status", at, StringComparison.Ordinal);
			return output.Substring(start, (end < 0 ? output.Length : end) - start);
		}

		#endregion
	}
}
