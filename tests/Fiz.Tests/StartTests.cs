using System.IO;
using System.Linq;
using Xunit;

namespace Fiz.Tests
{
	/// <summary>The start and the save slots: splash and title, quit, new game, continue, exit and delete.</summary>
	public class StartTests
	{
		public static readonly string[] NewGame =
		{
			"wait 3", "click TitleScreen/Panel/Titles/TapToBeginLabel", "wait 1", "click TitleScreen/Panel/Buttons/Game1", "wait 1",
			"type EnterTextModal/EnterTextModalContents Fizzco", "wait 60",
			"click HireMenu/NextItemButton", "wait 1", "click HireMenu/HireButton", "wait 5",
		};

		static string[] With(string[] first, params string[] then)
		{
			return first.Concat(then).ToArray();
		}

		[Fact]
		public void TitleScreenListsEmptySlotsAndEscapeQuits()
		{
			using (var session = new GameSession())
			{
				string screen = session.Play("wait 3", "screen", "click TitleScreen/Panel/Titles/TapToBeginLabel", "wait 1", "screen",
					"key Escape", "wait 1", "screen", "click QuitAppModal/ButtonContainer/Button#1", "wait 1", "screen");
				Assert.Contains("TitleScreen/Panel/Titles/TapToBeginLabel: (button)", screen);
				Assert.Contains("TitleScreen/Panel/Buttons/Game3/Label: New Game", screen);
				Assert.Contains("QuitAppModal/Title: Quit", screen);
				Assert.EndsWith("QuitAppModal/X: (button)", screen.Trim());
			}
		}

		[Fact]
		public void NewGameIsSavedAndContinuesWithItsStaff()
		{
			using (var session = new GameSession())
			{
				string screen = session.Play(With(NewGame, "screen"));
				Assert.Contains("TopBarMenu/LeftAnchor/Name: Fizzco", screen);
				Assert.Contains("TopBarMenu/RightAnchor/Status: (Paused)  Y1 M1 `1000", screen);
				Assert.True(File.Exists(Path.Combine(session.Folder, "Nothing here", "-2-metaRecipes.bytes")));

				screen = session.Play("wait 3", "click TitleScreen/Panel/Titles/TapToBeginLabel", "wait 1", "screen", "click TitleScreen/Panel/Buttons/Game1", "wait 5", "screen");
				Assert.Contains("TitleScreen/Panel/Buttons/Game1/Label: Fizzco", screen);
				Assert.Contains("TopBarMenu/LeftAnchor/Name: Fizzco", screen);
				Assert.Equal(4, screen.Split('\n').Count(x => x.StartsWith("UI Root/CharacterContainer/") && x.Contains("/sprite:")));
			}
		}

		[Fact]
		public void ExitReturnsToTheSlotsAndDeleteEmptiesOne()
		{
			using (var session = new GameSession())
			{
				string screen = session.Play(With(NewGame, "click TopBarMenu/RightAnchor/MainButton", "wait 1",
					"click TopBarMenu/RightAnchor/Dropdown/TopBarDropdownItem#8", "wait 2", "screen"));
				Assert.Contains("TitleScreen/Panel/Buttons/Game1/Label: Fizzco", screen);

				screen = session.Play("wait 3", "click TitleScreen/Panel/Titles/TapToBeginLabel", "wait 1", "click TitleScreen/Panel/Buttons/DeleteAGameButton",
					"wait 1", "click TitleScreen/Panel/Buttons/Game1", "wait 1", "click DeleteGameModal/ButtonContainer/Button#1", "wait 1", "screen");
				Assert.Contains("TitleScreen/Panel/Buttons/Game1/Label: New Game", screen);
				Assert.Equal(new[] { "metaPlayers.bytes", "metaPlayers_bak.bytes" }, Directory.GetFiles(Path.Combine(session.Folder, "Nothing here")).Select(Path.GetFileName).OrderBy(x => x, System.StringComparer.Ordinal));
			}
		}
	}
}
