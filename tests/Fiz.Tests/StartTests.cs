/*
 * Plays the opening of the game through GameSession and checks both the printed looks and the
 * files the game leaves in the session folder's save directory. Each test starts a fresh session,
 * and later Plays in the same test reuse its saves, so a game created by one Play is found in the
 * slots by the next.
 */
using System.IO;
using System.Linq;
using MetaFiz;
using Xunit;
using static Fiz.Tests.Commands;

namespace Fiz.Tests
{
	/// <summary>The start and the save slots: splash and title, quit, new game, continue, exit and delete.</summary>
	public class StartTests
	{
		[Fact]
		public void TitleScreenListsEmptySlotsAndEscapeQuits()
		{
			using (var session = new GameSession())
			{
				// All four looks come back in one string, so the assertions find the splash
				// button, the slot list and the quit modal in it.
				string screen = session.Play("wait 3", "screen", "click TitleScreen/Panel/Titles/TapToBeginLabel", "wait 1", "screen",
					"key Escape", "wait 1", "screen", "click QuitAppModal/ButtonContainer/Button#1", "wait 1", "screen");
				Assert.Contains("TitleScreen/Panel/Titles/TapToBeginLabel: (button)", screen);
				Assert.Contains("TitleScreen/Panel/Buttons/Game3/Label: New Game", screen);
				Assert.Contains("QuitAppModal/Title: Quit", screen);
				// Trimmed, the output ends on the quit modal's X, the last label of the final
				// look.
				Assert.EndsWith("QuitAppModal/X: (button)", screen.Trim());
			}
		}

		[Fact]
		public void NewGameStartsFromRewardTwentySixIsSavedAndContinuesWithItsStaff()
		{
			using (var session = new GameSession())
			{
				string screen = session.Play(With(NewGame, "screen"));
				Assert.Contains("TopBarMenu/LeftAnchor/Name: Fizzco", screen);
				// A new game opens paused in year 1, month 1, with 1000 coins.
				Assert.Contains("TopBarMenu/RightAnchor/Status: (Paused)  Y1 M1 `1000", screen);
				Assert.True(File.Exists(Path.Combine(session.Folder, "Nothing here", "-2-metaRecipes.bytes")));
				MetaPlayer player = session.SavedPlayer();
				Assert.Equal(1000f, player.softCash);
				Assert.Equal(new[] { 1 }, player.equipment);
				Assert.Equal(4, player.staffIds.Length);
				var recipes = session.Saved<DOMetaManager<MetaRecipe>>("-2-metaRecipes.bytes").array;
				// Only recipe 1 is unlocked in the saved recipes.
				Assert.Equal(new[] { 1 }, recipes.Where(x => !x.Locked).Select(x => x.id).OrderBy(x => x));

				screen = session.Play(With(OpenTheSaveSlots, "screen", "click TitleScreen/Panel/Buttons/Game1", "wait 5", "screen"));
				Assert.Contains("TitleScreen/Panel/Buttons/Game1/Label: Fizzco", screen);
				Assert.Contains("TopBarMenu/LeftAnchor/Name: Fizzco", screen);
				// Continuing from slot Game1 brings back four character sprites, one for each
				// saved staff member.
				Assert.Equal(4, screen.Split('\n').Count(x => x.StartsWith("UI Root/CharacterContainer/") && x.Contains("/sprite:")));
				// the end of the input quits the program, which saves the game
				Assert.True(session.SavedPlayer().timePlayedSeconds >= player.timePlayedSeconds + 4);
			}
		}

		[Fact]
		public void ExitReturnsToTheSlotsAndDeleteEmptiesOne()
		{
			using (var session = new GameSession())
			{
				string screen = session.Play(With(NewGame, OpenMenu(TopBarItem.Exit), "wait 1", "screen"));
				Assert.Contains("TitleScreen/Panel/Buttons/Game1/Label: Fizzco", screen);

				// Delete mode is entered first, then the slot is picked and the confirmation
				// accepted.
				screen = session.Play(With(OpenTheSaveSlots, "click TitleScreen/Panel/Buttons/DeleteAGameButton", "wait 1", "click TitleScreen/Panel/Buttons/Game1", "wait 1",
					"click DeleteGameModal/ButtonContainer/Button#1", "wait 1", "screen"));
				Assert.Contains("TitleScreen/Panel/Buttons/Game1/Label: New Game", screen);
				// Afterwards only the players file and its backup remain, sorted in ordinal order
				// so the comparison does not depend on the file system's listing order.
				Assert.Equal(new[] { "metaPlayers.bytes", "metaPlayers_bak.bytes" }, Directory.GetFiles(Path.Combine(session.Folder, "Nothing here")).Select(Path.GetFileName).OrderBy(x => x, System.StringComparer.Ordinal));
				// the players' backup lists the deleted game no more
				Assert.Equal(File.ReadAllBytes(Path.Combine(session.Folder, "Nothing here", "metaPlayers.bytes")), File.ReadAllBytes(Path.Combine(session.Folder, "Nothing here", "metaPlayers_bak.bytes")));
			}
		}
	}
}
