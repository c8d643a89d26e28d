using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using MetaFiz;
using Talbedex;
using Xunit;

namespace Fiz.Tests
{
	/// <summary>The tutorial, the options, the extras (stats, credits, links, promo codes) and the title screen's news line.</summary>
	public class TutorialOptionsExtrasTests
	{
		static readonly string[] Continue = { "wait 3", "click TitleScreen/Panel/Titles/TapToBeginLabel", "wait 1", "click TitleScreen/Panel/Buttons/Game1", "wait 5" };
		static readonly string[] OpenOptions = { "click TopBarMenu/RightAnchor/MainButton", "wait 1", "click TopBarMenu/RightAnchor/Dropdown/TopBarDropdownItem#6", "wait 1" };
		static readonly string[] OpenExtras = { "click TopBarMenu/RightAnchor/MainButton", "wait 1", "click TopBarMenu/RightAnchor/Dropdown/TopBarDropdownItem#7", "wait 1" };
		const string kTutorialButton = "click UI Root/TutorialContainer/TutorialText/Button";
		const string kOption = "OptionsMenu/Scrollview/UITable/OptionsLineItem#";

		// Each step is followed by a look at the screen.
		static readonly string[][] TutorialToBrewing =
		{
			new[] { "click TopBarMenu/RightAnchor/MainButton", "wait 1" },
			new[] { "click TopBarMenu/RightAnchor/Dropdown/TopBarDropdownItem#1", "wait 1" },
			new[] { "click BrewMenu/RecipesScrollview/UITable/RecipeListItem000/button", "wait 1" },
			new[] { "click BrewMenu/RecipesScrollview/UITable/RecipeListItem000/button", "wait 1" },
			new[] { "click PurchaseIngredientsModal/ButtonContainer/Button", "wait 1" },
			new[] { "click BrewMenu/NextItemButton", "wait 1" },
			new[] { kTutorialButton, "wait 1" },
			new[] { kTutorialButton, "wait 1" },
			new[] { "drag BrewMenu/JobAssignment/Jobs/Grid/JobEmployeeItem#1/square BrewMenu/JobAssignment/Employees/Grid/JobEmployeeItem#1/square", "wait 1" },
			new[] { "drag BrewMenu/JobAssignment/Jobs/Grid/JobEmployeeItem#2/square BrewMenu/JobAssignment/Employees/Grid/JobEmployeeItem#2/square",
				"drag BrewMenu/JobAssignment/Jobs/Grid/JobEmployeeItem#3/square BrewMenu/JobAssignment/Employees/Grid/JobEmployeeItem#3/square",
				"drag BrewMenu/JobAssignment/Jobs/Grid/JobEmployeeItem#4/square BrewMenu/JobAssignment/Employees/Grid/JobEmployeeItem#4/square", "wait 1" },
			new[] { "click BrewMenu/NextItemButton", "wait 1" },
			new[] { kTutorialButton, "wait 1" },
			new[] { kTutorialButton, "wait 1" },
			Enumerable.Repeat("click BrewMenu/Review/CraftItemYield/PlusButton", 15).Append("wait 1").ToArray(),
			new[] { "click BrewMenu/Review/BrewButton", "wait 1" },
		};

		static readonly string[][] TutorialToItsEnd =
		{
			new[] { kTutorialButton, "wait 90", "click TipModal/ButtonContainer/Button", "wait 1" },
			new[] { "click BatchCompleteModal/MarketButton", "wait 1" },
			new[] { "click MarketplaceMenu/ResearchButton", "wait 1" },
			new[] { "click MarketResearchModal/MarketResearchModalContents/OptionGroup3/1", "wait 1" },
			new[] { "click MarketResearchModal/MarketResearchModalContents/ResearchButton", "wait 3" },
			new[] { "click MarketplaceMenu/LeftSide/ScrollViewLeftSmall/UITable/ExpandableListItem#1/button", "wait 1" },
			new[] { "click TermsOfSaleMenu/Wrapper/BeginButton", "wait 1" },
			new[] { "click BatchDetailModal/X", "wait 1" },
		};

		static string[] Steps(string[] before, string[][] steps, params string[] after)
		{
			return before.Concat(steps.SelectMany(x => x.Append("screen"))).Concat(after).ToArray();
		}

		// The tutorial's titles as they came up, each once.
		static List<string> Titles(string screen)
		{
			var titles = new List<string>();
			foreach (Match m in Regex.Matches(screen, "^UI Root/TutorialContainer/TutorialText/titleLabel: (.*)$", RegexOptions.Multiline))
			{
				if (titles.Count == 0 || titles[titles.Count - 1] != m.Groups[1].Value)
				{
					titles.Add(m.Groups[1].Value);
				}
			}
			return titles;
		}

		static int Coins(string screen)
		{
			return int.Parse(Regex.Matches(screen, "^TopBarMenu/RightAnchor/Status: .*`(\\d+)$", RegexOptions.Multiline).Last().Groups[1].Value);
		}

		static MetaPlayer Player(GameSession session)
		{
			return session.Saved<DOMetaManager<MetaPlayer>>("metaPlayers.bytes").array.Single();
		}

		static string Play(GameSession session, string[] commands, out string errors)
		{
			var error = new StringWriter();
			TextWriter previous = Console.Error;
			Console.SetError(error);
			try
			{
				return session.Play(commands);
			}
			finally
			{
				Console.SetError(previous);
				errors = error.ToString();
			}
		}

		/// <summary>The game server's stand-in on a free loopback port, with the game pointed at it (WebRequest's setting).</summary>
		sealed class ServerStandIn : IDisposable
		{
			public readonly FizServer.Server Server;

			public ServerStandIn()
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				Server = new FizServer.Server(port, Path.Combine(AppContext.BaseDirectory, "server.txt"));
				Environment.SetEnvironmentVariable(WebRequest.kServerUrlVariable, "http://127.0.0.1:" + port);
			}

			public void Dispose()
			{
				Environment.SetEnvironmentVariable(WebRequest.kServerUrlVariable, null);
				Server.Dispose();
			}
		}

		[Fact]
		public void TutorialGoesFromTheMenuThroughBrewingAndTheFirstSaleToTheAnalyticsReward()
		{
			using (var session = new GameSession())
			{
				string screen = session.Play(Steps(StartTests.NewGame.Append("screen").ToArray(), TutorialToBrewing));
				Assert.Equal(new[] { "Welcome to the Garage!", "Main Menu", "Brew Menu", "Purchase Ingredients", "Filled Recipe", "Jobs", "Required Attributes",
					"Job Assignment", "Job Assigned!", "All Jobs Assigned", "Review", "Craft Points", "Spend Points", "Ready to Brew", "Brewing" }, Titles(screen));

				// left while brewing: the game resumes at that save point; the tutorial's end asks about analytics, and yes gives 1000 coins
				screen = session.Play(Steps(Continue.Append("screen").ToArray(), TutorialToItsEnd, kTutorialButton, "wait 1", "screen",
					"click AnalyticsPermissionModal/ButtonContainer/Button#1", "wait 1", "screen", "click AnalyticsGrantedModal/ButtonContainer/Button", "wait 1"));
				Assert.Equal(new[] { "Brewing", "Batch Complete", "Marketplaces", "Market Research", "Sell Batch", "Terms of Sale", "Batch Details", "End of Tutorial" }, Titles(screen));
				Assert.Contains("AnalyticsGrantedModal/Title: Woot!", screen);
				int coins = Coins(screen.Substring(0, screen.IndexOf("AnalyticsPermissionModal/Title: One More Thing...")));
				Assert.InRange(Player(session).softCash - coins, 999f, 1050f);
				Assert.Equal(ETutorialStep.DoneNewUserTutorial, Player(session).tutorialStep);

				screen = session.Play(Continue.Concat(OpenExtras).Concat(new[] { "click ExtrasMenu/Grid/SubMenuOption#1", "wait 1", "screen" }).ToArray());
				Assert.Empty(Titles(screen));
				Assert.Contains("StatsMenu/Scrollview/UIGrid/StatsLineItem#4/AmountLabel: 1", screen);
				Assert.DoesNotContain("StatsMenu/Scrollview/UIGrid/StatsLineItem#3/AmountLabel: 0", screen);
			}
		}

		[Fact]
		public void OptionsAreKeptInTheSlotsOptionsFileAcrossARestart()
		{
			using (var session = new GameSession())
			{
				session.Play(StartTests.NewGame);
				// Fast Mode is offered once a career is complete: the save is given that unlock here.
				var dom = session.Saved<DOMetaManager<MetaPlayer>>("metaPlayers.bytes");
				dom.array[0].quickModeOptionEnabled = true;
				session.Save("metaPlayers.bytes", dom);

				session.Play(Continue.Concat(OpenOptions).Concat(new[] { "click " + kOption + "1/Slider", "key LeftArrow", "key LeftArrow", "click " + kOption + "2/Slider", "key RightArrow" })
					.Concat(Enumerable.Range(3, 7).Select(i => "click " + kOption + i + "/Checkbox")).Concat(new[] { "click TopBarMenu/LeftAnchor/BackButton", "wait 1" }).ToArray());
				string screen = session.Play(Continue.Concat(OpenOptions).Append("screen").ToArray());

				Assert.Contains(kOption + "1/Slider: 0.25", screen);
				Assert.Contains(kOption + "2/Slider: 0.93", screen);
				foreach (int i in new[] { 3, 4, 5 })
				{
					Assert.Contains(kOption + i + "/Checkbox: [ ]", screen);
				}
				foreach (int i in new[] { 6, 7, 8, 9 })
				{
					Assert.Contains(kOption + i + "/Checkbox: [x]", screen);
				}
				Assert.Contains(kOption + "9/NameLabel: Fast Mode", screen);
				Assert.Equal(25f, Player(session).monthInSeconds);
				Assert.True(File.Exists(Path.Combine(session.Folder, "Nothing here", "-2-options.bytes")));
			}
		}

		[Fact]
		public void ExtrasShowTheStatsAndCreditsAndOpenTheLinks()
		{
			using (var session = new GameSession())
			{
				string errors;
				string screen = Play(session, StartTests.NewGame.Concat(OpenExtras).Concat(new[] { "click ExtrasMenu/Grid/SubMenuOption#2", "click ExtrasMenu/Grid/SubMenuOption#5",
					"click ExtrasMenu/Grid/SubMenuOption#6", "click ExtrasMenu/Grid/SubMenuOption#7", "click ExtrasMenu/Grid/SubMenuOption#1", "wait 1", "screen",
					"click TopBarMenu/LeftAnchor/BackButton", "wait 1" }).Concat(OpenExtras).Concat(new[] { "click ExtrasMenu/Grid/SubMenuOption#4", "wait 1", "screen", "wait 20", "screen" }).ToArray(), out errors);

				string[] opened = Regex.Matches(errors, "^OpenURL: (.*)$", RegexOptions.Multiline).Select(x => x.Groups[1].Value.Trim()).ToArray();
				Assert.Equal(new[] { "http://support.lanternforge.example/", "http://fiz.gamepedia.com/", "http://twitter.com/lanternforge", "http://facebook.com/lanternforge" }, opened);

				Assert.Contains("StatsMenu/Scrollview/UIGrid/StatsLineItem#1/NameLabel: Played Time", screen);
				Assert.Contains("StatsMenu/Scrollview/UIGrid/StatsLineItem#6/AmountLabel: 2", screen);
				Assert.Contains("StatsMenu/Scrollview/UIGrid/StatsLineItem#4/AmountLabel: 0", screen);
				// the credits roll over the Extras (not on the first look), then return to them (the last)
				Assert.Single(Regex.Matches(screen, "ExtrasMenu/Grid/SubMenuOption#4/label: Credits"));
				Assert.True(screen.LastIndexOf("ExtrasMenu/Grid/SubMenuOption#4") > screen.LastIndexOf("StatsMenu"));
			}
		}

		[Fact]
		public void PromoCodeGivesItsRewardAndAnUnknownOrEmptyOneTheServersError()
		{
			using (new ServerStandIn())
			using (var session = new GameSession())
			{
				string enter = "click ExtrasMenu/Grid/SubMenuOption#3";
				string screen = session.Play(StartTests.NewGame.Concat(OpenExtras).Concat(new[] {
					enter, "wait 1", "type EnterTextModal/EnterTextModalContents fizlaunch", "wait 1", "screen", "click ValidPromoCodeModal/ButtonContainer/Button",
					enter, "wait 1", "type EnterTextModal/EnterTextModalContents NOSUCHCODE", "wait 1", "screen", "click InvalidPromoCodeModal/ButtonContainer/Button",
					enter, "wait 1", "type EnterTextModal/EnterTextModalContents", "wait 1", "screen" }).ToArray());

				Assert.Contains("ValidPromoCodeModal/Message: You received [e79e00]Launch Bonus[-]:\\n\\n500 coins to celebrate the launch.", screen);
				Assert.Contains("InvalidPromoCodeModal/Title: Invalid Code: NOSUCHCODE", screen);
				Assert.Matches("(?m)^InvalidPromoCodeModal/Title: Invalid Code: $", screen);
				Assert.Equal(2, Regex.Matches(screen, "InvalidPromoCodeModal/Message: This code is not valid.  Please check it and try again.").Count);
				MetaPlayer player = Player(session);
				Assert.Equal(1500f, player.softCash);
				Assert.EndsWith(",FIZLAUNCH", player.promoCodesUsed);
			}
		}

		[Fact]
		public void TitleScreenShowsTheServersNewsLineAndOpensItsLink()
		{
			using (var session = new GameSession())
			{
				session.Play(StartTests.NewGame);
				string[] title = { "wait 3", "click TitleScreen/Panel/Titles/TapToBeginLabel", "wait 1", "screen", "click TitleScreen/Panel/Buttons/MessageLabel", "wait 1" };
				string errors;

				// no server set: the game goes on as it does with no network
				Environment.SetEnvironmentVariable(WebRequest.kServerUrlVariable, null);
				string screen = Play(session, title, out errors);
				Assert.Contains("TitleScreen/Panel/Buttons/MessageLabel: (button)", screen);
				Assert.DoesNotContain("OpenURL", errors);

				using (new ServerStandIn())
				{
					screen = Play(session, title, out errors);
				}
				Assert.Contains("TitleScreen/Panel/Buttons/MessageLabel: Brew-Off season is here!  Tap for the rules.", screen);
				Assert.Contains("OpenURL: http://127.0.0.1/fiz/brew-off.html", errors);
			}
		}

		#region rules

		[Fact]
		public void OptionsFileKeepsEveryOption()
		{
			string previous = Directory.GetCurrentDirectory();
			string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fiz-options-" + Guid.NewGuid().ToString("N"))).FullName;
			Directory.SetCurrentDirectory(folder);
			try
			{
				if (FizMain.Instance == null)
				{
					FizHost.MainScene.Build();
				}
				Directory.CreateDirectory(SerializationUtils.GetInternalStoragePath());

				// no file yet: the defaults
				var options = new OptionsManager();
				Assert.True(options.Load());
				Assert.Equal(new object[] { 0.5f, 0.8f, true, true, true, false, false, false, false }, Values(options));

				options.musicVolume = 0.25f;
				options.sfxVolume = 1f;
				options.useScrollingBackground = false;
				options.notificationsOnBottom = false;
				options.backButtonGoesHome = false;
				options.showExtraCraftInfo = true;
				options.skipEnqueueBatchPrompt = true;
				options.analyticsEnabled = true;
				options.quickModeEnabled = true;
				Assert.True(options.Save());

				var loaded = new OptionsManager();
				Assert.True(loaded.Load());
				Assert.Equal(new object[] { 0.25f, 1f, false, false, false, true, true, true, true }, Values(loaded));
			}
			finally
			{
				Directory.SetCurrentDirectory(previous);
				Directory.Delete(folder, true);
			}
		}

		static object[] Values(OptionsManager o)
		{
			return new object[] { o.musicVolume, o.sfxVolume, o.useScrollingBackground, o.notificationsOnBottom, o.backButtonGoesHome,
				o.showExtraCraftInfo, o.skipEnqueueBatchPrompt, o.analyticsEnabled, o.quickModeEnabled };
		}

		[Fact]
		public void PromoAnswerDecodesAsTheGameReadsItToARewardOfTheShippedData()
		{
			using (var stand = new ServerStandIn())
			{
				var aes = new SimpleAES();
				byte[] bytes = aes.DecryptBytes(aes.StrToByteArray(stand.Server.Promo("FizLaunch")));
				var reward = MetaHelper.PFSerializer.Deserialize(new MemoryStream(bytes), null, typeof(MetaReward)) as MetaReward;

				byte[] shipped = aes.DecryptBytes(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "Meta", "metaRewards.bytes")));
				var rewards = MetaHelper.PFSerializer.Deserialize(new MemoryStream(shipped), null, typeof(DOMetaManager<MetaReward>)) as DOMetaManager<MetaReward>;
				MetaReward target = rewards.array.Single(x => x.id == reward.pointsToRewardId);
				Assert.Equal("Launch Bonus", target.Name);
				Assert.Equal(0, target.softPrice);

				Assert.StartsWith("Error: ", stand.Server.Promo("NOSUCHCODE"));
				Assert.StartsWith("Error: ", stand.Server.Promo(""));
			}
		}

		#endregion
	}
}
