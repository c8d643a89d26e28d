/*
 * Checks three paths of the game's saves: a broken save file that loads from its backup, a load
 * that stalls and can be skipped from the loading screen, and the merge of a hand-written save
 * with the game's shipped item data. The first two tests drive whole plays through GameSession,
 * which starts the game afresh on each Play while the folder and its saves stay. The third calls
 * the item manager directly in this process, in a folder of its own that it makes current and then
 * deletes.
 */
using System;
using System.IO;
using System.Linq;
using MetaFiz;
using Xunit;
using static Fiz.Tests.Commands;

namespace Fiz.Tests
{
	/// <summary>The saves: the backup fallback, a stuck load, and the merge of shipped data into a save (a new game's starting state: StartTests).</summary>
	public class SaveTests
	{
		[Fact]
		public void BrokenSaveLoadsFromItsBackup()
		{
			using (var session = new GameSession())
			{
				session.Play(NewGame);
				// The game is created first, so the backup and the save both exist; then one save
				// file is replaced by three bytes that are no valid save, and the next Continue
				// has to fall back.
				File.WriteAllBytes(Path.Combine(session.Folder, "Nothing here", "-2-metaItems.bytes"), new byte[] { 1, 2, 3 });
				string screen = session.Play(With(Continue, "screen"));
				// the backup is the one made when the game was created, before the character was chosen
				Assert.Contains("LoadedFromBackupModal/Title: Problem Loading!", screen);
				Assert.Contains("New Employee/speech/label: My name is Cyrus Uprum.", screen);
			}
		}

		[Fact]
		public void StuckLoadCanBeSkipped()
		{
			using (var session = new GameSession())
			{
				session.Play(NewGame);
				// The premise of this test is that a saved staff id of 999 keeps the next load
				// from finishing, so the loading screen offers its long-load button.
				session.EditSavedPlayer(x => x.staffIds = new[] { 999 });

				string screen = session.Play(With(Continue, "screen", "wait 20", "screen", "click LoadingScreenMenu/LongLoad/Button", "wait 1", "screen"));
				Assert.Contains("It's taking longer than expected to load", screen);
				// Only the text after the last mention of the button is checked, which is the
				// screen after the click: by then no loading screen element may be listed.
				Assert.DoesNotContain("LoadingScreenMenu", screen.Substring(screen.LastIndexOf("LongLoad/Button")));
			}
		}

		[Fact]
		public void ShippedDataMergesIntoASave()
		{
			// The merge reads its save through a relative path, so this folder must be the current
			// directory while the manager loads, and the old directory is restored before the
			// folder is deleted.
			string folder = Path.Combine(Path.GetTempPath(), "fiz-merge-" + Guid.NewGuid().ToString("N"));
			string previous = Directory.GetCurrentDirectory();
			Directory.CreateDirectory(Path.Combine(folder, "Nothing here"));
			Directory.SetCurrentDirectory(folder);
			try
			{
				// Item 1 should take the shipped name but keep the saved quantity and flags, 98 is
				// not shipped and stays, 99 is flagged for deletion and is dropped, and 2 comes
				// from the shipped data alone.
				var save = new DOMetaManager<MetaItem> { versionNumber = 0, array = new[]
				{
					new MetaItem { id = 1, Name = "Old Malt", quantityOwned = 7, Visible = true, Locked = false },
					new MetaItem { id = 98, Name = "Kept" },
					new MetaItem { id = 99, Name = "Gone", ShouldBeDeleted = true },
				}.ToList() };
				var stream = new MemoryStream();
				new MetaFizSerializer().Serialize(stream, save);
				File.WriteAllBytes(Path.Combine("Nothing here", "metaItems.bytes"), new SimpleAES().EncryptBytes(stream.ToArray()));

				Assert.True(MetaItemManager.Instance.LoadFromFileAndDeviceMerged());
				MetaItem malt = MetaItemManager.Instance.Get(1);
				Assert.Equal("Pale Malt", malt.Name);
				Assert.Equal(7, malt.quantityOwned);
				Assert.True(malt.Visible && !malt.Locked);
				Assert.NotNull(MetaItemManager.Instance.Get(2));
				Assert.NotNull(MetaItemManager.Instance.Get(98));
				Assert.Null(MetaItemManager.Instance.Get(99));
			}
			finally
			{
				Directory.SetCurrentDirectory(previous);
				Directory.Delete(folder, true);
			}
		}
	}
}
