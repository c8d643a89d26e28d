using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fiz.Tests
{
	/// <summary>
	/// Starts the game the way `dotnet run --project host` does, through the host's scene builder and command loop,
	/// in a fresh working folder. Each Play is a new start of the program: the game's assemblies are loaded anew
	/// (their static singletons are fresh), while the folder and its saves persist between plays.
	/// </summary>
	public sealed class GameSession : IDisposable
	{
		/// <summary>
		/// A folder of its own per session, so the saves of different tests never mix.
		/// </summary>
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "fiz-test-" + Guid.NewGuid().ToString("N"));

		public GameSession()
		{
			Directory.CreateDirectory(Folder);
		}

		public string Play(params string[] commands)
		{
			string previous = Directory.GetCurrentDirectory();
			// The current directory is process-wide, which is why tests run one at a time. The
			// game reads and writes its saves relative to it. The finally block restores it even
			// when Run throws.
			Directory.SetCurrentDirectory(Folder);
			try
			{
				// A new context on every play gives fresh statics. The game sees only the folder's
				// saves from the previous plays.
				Assembly host = new GameContext().LoadFromAssemblyName(new AssemblyName("Host"));
				StringWriter output = new StringWriter();
				// The commands are the host's input, one per line, and everything it writes is
				// captured. An exception from Run arrives wrapped in TargetInvocationException.
				host.GetType("FizHost.Program").GetMethod("Run").Invoke(null, new object[] { new StringReader(string.Join("\n", commands)), output });
				return output.ToString();
			}
			finally
			{
				Directory.SetCurrentDirectory(previous);
			}
		}

		/// <summary>
		/// For tests of the game's rules: the host's scene built in this process (once, in a temporary folder), a player and the cheapest recipe
		/// (a payment compares the coins left with it).
		/// </summary>
		public static MetaFiz.MetaPlayer InProcessPlayer()
		{
			// These are the default context's game types, separate from those of Play. Each piece
			// is checked on its own, so later calls add only what is missing.
			if (FizMain.Instance == null)
			{
				string previous = Directory.GetCurrentDirectory();
				// The scene builds in a temporary folder, so any files it writes stay out of the
				// test's working directory.
				Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fiz-rules-" + Guid.NewGuid().ToString("N"))).FullName);
				FizHost.MainScene.Build();
				Directory.SetCurrentDirectory(previous);
			}
			if (FizMain.User == null)
			{
				MetaFiz.MetaPlayerManager.Instance.Add(new MetaFiz.MetaPlayer { id = Talbedex.SaveManager.Instance.LoadedPid });
			}
			if (MetaFiz.MetaRecipeManager.Instance.Get(MetaFiz.MetaRecipeManager.kLowestCostRecipeId) == null)
			{
				MetaFiz.MetaRecipeManager.Instance.Add(new MetaFiz.MetaRecipe { id = MetaFiz.MetaRecipeManager.kLowestCostRecipeId, Name = "Thrifty Lager", styleId = 1 });
			}
			return FizMain.User;
		}

		/// <summary>A saved file of the game's, decrypted and read through the game's own serializer.</summary>
		public T Saved<T>(string file) where T : class
		{
			// The game keeps its saves in the "Nothing here" subfolder of the working folder.
			byte[] bytes = new SimpleAES().DecryptBytes(File.ReadAllBytes(Path.Combine(Folder, "Nothing here", file)));
			return new MetaFizSerializer().Deserialize(new MemoryStream(bytes), null, typeof(T)) as T;
		}

		/// <summary>The player of the folder's one game, as saved.</summary>
		public MetaFiz.MetaPlayer SavedPlayer()
		{
			// Single throws if the file holds no player or more than one.
			return Saved<MetaFiz.DOMetaManager<MetaFiz.MetaPlayer>>("metaPlayers.bytes").array.Single();
		}

		/// <summary>Changes the saved player of the folder's one game (what the next play loads).</summary>
		public void EditSavedPlayer(Action<MetaFiz.MetaPlayer> edit)
		{
			var players = Saved<MetaFiz.DOMetaManager<MetaFiz.MetaPlayer>>("metaPlayers.bytes");
			edit(players.array.Single());
			Save("metaPlayers.bytes", players);
		}

		/// <summary>Writes a saved file of the game's as the game does (its serializer, then encrypted).</summary>
		public void Save(string file, object value)
		{
			var stream = new MemoryStream();
			new MetaFizSerializer().Serialize(stream, value);
			File.WriteAllBytes(Path.Combine(Folder, "Nothing here", file), new SimpleAES().EncryptBytes(stream.ToArray()));
		}

		public void Dispose()
		{
			try
			{
				// An IOException is swallowed so a file still held open cannot fail the test; the
				// folder may then remain.
				Directory.Delete(Folder, true);
			}
			catch (IOException)
			{
			}
		}

		sealed class GameContext : AssemblyLoadContext
		{
			protected override Assembly Load(AssemblyName name)
			{
				// Only these three load anew. Returning null lets the default context supply the
				// rest, shared with the test.
				if (name.Name == "Host" || name.Name == "Fiz" || name.Name == "Stubs")
				{
					return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
				}
				return null;
			}
		}
	}
}
