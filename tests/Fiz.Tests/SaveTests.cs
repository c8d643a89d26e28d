using System;
using System.IO;
using System.Linq;
using MetaFiz;
using Xunit;

namespace Fiz.Tests
{
	/// <summary>The saves: a new game's starting state, the backup fallback, a stuck load, and the merge of shipped data into a save.</summary>
	public class SaveTests
	{
		static readonly string[] Continue = { "wait 3", "click TitleScreen/Panel/Titles/TapToBeginLabel", "wait 1", "click TitleScreen/Panel/Buttons/Game1", "wait 5", "screen" };

		[Fact]
		public void NewGameStartsFromRewardTwentySix()
		{
			using (var session = new GameSession())
			{
				session.Play(StartTests.NewGame);
				MetaPlayer player = session.Saved<DOMetaManager<MetaPlayer>>("metaPlayers.bytes").array.Single();
				Assert.Equal(1000f, player.softCash);
				Assert.Equal(new[] { 1 }, player.equipment);
				Assert.Equal(4, player.staffIds.Length);
				var recipes = session.Saved<DOMetaManager<MetaRecipe>>("-2-metaRecipes.bytes").array;
				Assert.Equal(new[] { 1, 25 }, recipes.Where(x => !x.Locked).Select(x => x.id).OrderBy(x => x));
			}
		}

		[Fact]
		public void BrokenSaveLoadsFromItsBackup()
		{
			using (var session = new GameSession())
			{
				session.Play(StartTests.NewGame);
				File.WriteAllBytes(Path.Combine(session.Folder, "Nothing here", "-2-metaItems.bytes"), new byte[] { 1, 2, 3 });
				string screen = session.Play(Continue);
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
				session.Play(StartTests.NewGame);
				string players = Path.Combine(session.Folder, "Nothing here", "metaPlayers.bytes");
				var dom = session.Saved<DOMetaManager<MetaPlayer>>("metaPlayers.bytes");
				dom.array[0].staffIds = new[] { 999 };
				var stream = new MemoryStream();
				new MetaFizSerializer().Serialize(stream, dom);
				File.WriteAllBytes(players, new SimpleAES().EncryptBytes(stream.ToArray()));

				string screen = session.Play(Continue.Concat(new[] { "wait 20", "screen", "click LoadingScreenMenu/LongLoad/Button", "wait 1", "screen" }).ToArray());
				Assert.Contains("It's taking longer than expected to load", screen);
				Assert.DoesNotContain("LoadingScreenMenu", screen.Substring(screen.LastIndexOf("LongLoad/Button")));
			}
		}

		[Fact]
		public void ShippedDataMergesIntoASave()
		{
			string folder = Path.Combine(Path.GetTempPath(), "fiz-merge-" + Guid.NewGuid().ToString("N"));
			string previous = Directory.GetCurrentDirectory();
			Directory.CreateDirectory(Path.Combine(folder, "Nothing here"));
			Directory.SetCurrentDirectory(folder);
			try
			{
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
