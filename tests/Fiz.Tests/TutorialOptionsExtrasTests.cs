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
using static Fiz.Tests.Commands;

namespace Fiz.Tests
{
	/// <summary>The tutorial, the options, the extras (stats, credits, links, promo codes) and the title screen's news line.</summary>
	public class TutorialOptionsExtrasTests
	{
		const string kOption = "OptionsMenu/Scrollview/UITable/OptionsLineItem#";

		// The commands with a look at the screen after each step (an action and the wait after it).
		static string[] LookAfterEachStep(string[] commands)
		{
			// A "screen" follows each command unless a wait comes next, so the look falls after
			// the wait. For example, {"click A", "wait 1", "click B"} becomes {"click A", "wait
			// 1", "screen", "click B", "screen"}.
			return commands.SelectMany((command, i) => i + 1 < commands.Length && commands[i + 1].StartsWith("wait ") ? new[] { command } : new[] { command, "screen" }).ToArray();
		}

		// The tutorial's titles as they came up, each once.
		static List<string> Titles(string screen)
		{
			var titles = new List<string>();
			foreach (Match m in Regex.Matches(screen, "^UI Root/TutorialContainer/TutorialText/titleLabel: (.*)$", RegexOptions.Multiline))
			{
				// Only a repeat of the title just before is dropped; a title that comes back after
				// another is listed again.
				if (titles.Count == 0 || titles[titles.Count - 1] != m.Groups[1].Value)
				{
					titles.Add(m.Groups[1].Value);
				}
			}
			return titles;
		}

		static string Play(GameSession session, string[] commands, out string errors)
		{
			var error = new StringWriter();
			// Console.Error is swapped for the play to collect its OpenURL lines. The finally puts
			// it back and fills errors even when Play throws.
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
			readonly FizServer.Server server;

			public ServerStandIn()
			{
				// Port 0 lets the system pick a free port. The listener is stopped at once so the
				// server can take that port.
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				server = new FizServer.Server(port, Path.Combine(AppContext.BaseDirectory, "server.txt"));
				// The variable is set for the whole process, so every session opened while this
				// lives finds the server.
				Environment.SetEnvironmentVariable(WebRequest.kServerUrlVariable, "http://127.0.0.1:" + port);
			}

			public void Dispose()
			{
				// It is cleared before the server stops, so later sessions run as they do with no
				// server.
				Environment.SetEnvironmentVariable(WebRequest.kServerUrlVariable, null);
				server.Dispose();
			}
		}

		[Fact]
		public void TutorialGoesFromTheMenuThroughBrewingAndTheFirstSaleToTheAnalyticsReward()
		{
			using (var session = new GameSession())
			{
				string screen = session.Play(With(NewGame, "screen", LookAfterEachStep(ThriftyLagerToItsJobs())));
				Assert.Equal(new[] { "Welcome to the Garage!", "Main Menu", "Brew Menu", "Purchase Ingredients", "Filled Recipe", "Jobs" }, Titles(screen));

				// left after buying the ingredients, before the next save point: the tutorial starts again, and its Fill, with nothing to buy, moves on
				screen = session.Play(With(Continue, "screen", LookAfterEachStep(BrewThriftyLager(CraftPointsOnYield, true))));
				Assert.Equal(new[] { "Welcome to the Garage!", "Main Menu", "Brew Menu", "Filled Recipe", "Jobs", "Required Attributes",
					"Job Assignment", "Job Assigned!", "All Jobs Assigned", "Review", "Craft Points", "Spend Points", "Ready to Brew", "Brewing" }, Titles(screen));

				// left while brewing: the game resumes at that save point; the tutorial's end asks about analytics, and yes gives 1000 coins
				screen = session.Play(With(Continue, "screen", LookAfterEachStep(With(TheTutorialsBrewToTheTermsOfSale, BeginTheSaleAndAnswerTheAnalyticsQuestion(true)))));
				Assert.Equal(new[] { "Brewing", "Batch Complete", "Marketplaces", "Market Research", "Sell Batch", "Terms of Sale", "Batch Details", "End of Tutorial" }, Titles(screen));
				Assert.Contains("AnalyticsGrantedModal/Title: Woot!", screen);
				int coins = Coins(ScreenWith(screen, "AnalyticsPermissionModal/Title: One More Thing..."));
				// The yes adds 1000 to the coins shown at the question. The range leaves room for
				// whatever else moves them before the save.
				Assert.InRange(session.SavedPlayer().softCash - coins, 999f, 1050f);
				Assert.Equal(ETutorialStep.DoneNewUserTutorial, session.SavedPlayer().tutorialStep);

				screen = session.Play(With(Continue, OpenMenu(TopBarItem.Extras), "click ExtrasMenu/Grid/SubMenuOption#1", "wait 1", "screen"));
				Assert.Empty(Titles(screen));
				// The stat at item 4 is 0 on a new game, as the Extras test shows, and 1 once the
				// tutorial is through.
				Assert.Contains("StatsMenu/Scrollview/UIGrid/StatsLineItem#4/AmountLabel: 1", screen);
				Assert.DoesNotContain("StatsMenu/Scrollview/UIGrid/StatsLineItem#3/AmountLabel: 0", screen);
			}
		}

		[Fact]
		public void OptionsAreKeptInTheSlotsOptionsFileAcrossARestartAndFastModeShortensTheMonths()
		{
			using (var session = new GameSession())
			{
				// Past the tutorial, so that the clock runs, with analytics refused (its option off, for its checkbox to turn on);
				// Fast Mode is offered once a career is complete: the save is given that unlock here.
				session.Play(PastTutorial(false));
				session.EditSavedPlayer(x => x.quickModeOptionEnabled = true);

				string[] screens = Screens(session.Play(With(Continue, OpenMenu(TopBarItem.Options), "screen", "click " + kOption + "1/Slider", "key LeftArrow", "key LeftArrow", "click " + kOption + "2/Slider", "key RightArrow",
					Enumerable.Range(3, 7).Select(i => "click " + kOption + i + "/Checkbox").ToArray(), "screen", "click TopBarMenu/LeftAnchor/BackButton", "wait 1", "screen", "wait 75", "screen")));
				// The game began with no options file: the defaults.
				Assert.Equal("0.50 0.80 [x] [x] [x] [ ] [ ] [ ] [ ]", Options(screens[0]));
				Assert.Contains(kOption + "9/NameLabel: Fast Mode", screens[0]);
				Assert.DoesNotContain("(Paused)", screens[2]);
				// 75 seconds: 3 months of 25 seconds, where 40-second months would be 1 or 2.
				Assert.InRange(Month(screens[3]) - Month(screens[2]), 3, 4);

				// With its option off, the back button steps back (from the stats to the extras) instead of going home.
				screens = Screens(session.Play(With(Continue, OpenMenu(TopBarItem.Options), "screen", OpenMenu(TopBarItem.Extras), "click ExtrasMenu/Grid/SubMenuOption#1", "wait 1",
					"click TopBarMenu/LeftAnchor/BackButton", "wait 1", "screen")));
				Assert.Contains("ExtrasMenu/Grid/SubMenuOption#1", screens[1]);
				// Two left steps take slider 1 from 0.50 to 0.25, one right step takes slider 2
				// from 0.80 to 0.93, and each checkbox from 3 to 9 is flipped once. All of these
				// were saved and read back on the restart.
				Assert.Equal("0.25 0.93 [ ] [ ] [ ] [x] [x] [x] [x]", Options(screens[0]));
				// Fast Mode's 25-second month is kept in the save.
				Assert.Equal(25f, session.SavedPlayer().monthInSeconds);
				// The options file sits with the slot's other files, under its "-2-" prefix.
				Assert.True(File.Exists(Path.Combine(session.Folder, "Nothing here", "-2-options.bytes")));
			}
		}

		// The options menu's sliders (1 and 2) and checkboxes (3 to 9) as the screen shows them.
		static string Options(string screen)
		{
			return string.Join(" ", Enumerable.Range(1, 9).Select(i => Label(screen, kOption + i + (i < 3 ? "/Slider" : "/Checkbox"))));
		}

		[Fact]
		public void ExtrasShowTheStatsAndCreditsAndOpenTheLinks()
		{
			using (var session = new GameSession())
			{
				string errors;
				string screen = Play(session, With(NewGame, OpenMenu(TopBarItem.Extras), "click ExtrasMenu/Grid/SubMenuOption#2", "click ExtrasMenu/Grid/SubMenuOption#5",
					"click ExtrasMenu/Grid/SubMenuOption#6", "click ExtrasMenu/Grid/SubMenuOption#7", "click ExtrasMenu/Grid/SubMenuOption#1", "wait 1", "screen",
					"click TopBarMenu/LeftAnchor/BackButton", "wait 1", OpenMenu(TopBarItem.Extras), "click ExtrasMenu/Grid/SubMenuOption#4", "wait 1", "screen", "wait 20", "screen"), out errors);

				// Each link the game opens appears on standard error as an OpenURL line.
				string[] opened = Regex.Matches(errors, "^OpenURL: (.*)$", RegexOptions.Multiline).Select(x => x.Groups[1].Value.Trim()).ToArray();
				// The links appear in click order: options 2, 5, 6 and 7.
				Assert.Equal(new[] { "http://support.lanternforge.example/", "http://fiz.gamepedia.com/", "http://twitter.com/lanternforge", "http://facebook.com/lanternforge" }, opened);

				Assert.Contains("StatsMenu/Scrollview/UIGrid/StatsLineItem#1/NameLabel: Played Time", screen);
				Assert.Contains("StatsMenu/Scrollview/UIGrid/StatsLineItem#6/AmountLabel: 1", screen);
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
				string screen = session.Play(With(NewGame, OpenMenu(TopBarItem.Extras),
					enter, "wait 1", "type EnterTextModal/EnterTextModalContents fizlaunch", "wait 1", "screen", "click ValidPromoCodeModal/ButtonContainer/Button",
					enter, "wait 1", "type EnterTextModal/EnterTextModalContents NOSUCHCODE", "wait 1", "screen", "click InvalidPromoCodeModal/ButtonContainer/Button",
					enter, "wait 1", "type EnterTextModal/EnterTextModalContents", "wait 1", "screen"));

				Assert.Contains("ValidPromoCodeModal/Message: You received [e79e00]Launch Bonus[-]:\\n\\n500 coins to celebrate the launch.", screen);
				Assert.Contains("InvalidPromoCodeModal/Title: Invalid Code: NOSUCHCODE", screen);
				// For the empty code, nothing follows the colon.
				Assert.Matches("(?m)^InvalidPromoCodeModal/Title: Invalid Code: $", screen);
				// The unknown code and the empty one get the same message.
				Assert.Equal(2, Regex.Matches(screen, "InvalidPromoCodeModal/Message: This code is not valid.  Please check it and try again.").Count);
				MetaPlayer player = session.SavedPlayer();
				// 1000 from the new game plus 500 from the code.
				Assert.Equal(1500f, player.softCash);
				// Codes are kept in upper case, each after a comma.
				Assert.EndsWith(",FIZLAUNCH", player.promoCodesUsed);
			}
		}

		[Fact]
		public void TitleScreenShowsTheServersNewsLineAndOpensItsLink()
		{
			using (var session = new GameSession())
			{
				session.Play(NewGame);
				string[] title = With(OpenTheSaveSlots, "screen", "click TitleScreen/Panel/Buttons/MessageLabel", "wait 1");
				string errors;

				// no server set: the game goes on as it does with no network
				Environment.SetEnvironmentVariable(WebRequest.kServerUrlVariable, null);
				string screen = Play(session, title, out errors);
				Assert.Contains("TitleScreen/Panel/Buttons/MessageLabel: (button)", screen);
				// Without a server the label is still a button, but tapping it opens nothing.
				Assert.DoesNotContain("OpenURL", errors);

				using (new ServerStandIn())
				{
					screen = Play(session, title, out errors);
				}
				Assert.Contains("TitleScreen/Panel/Buttons/MessageLabel: Brew-Off season is here!  Tap for the rules.", screen);
				// With the server, the tap opens the link the server sent.
				Assert.Contains("OpenURL: http://127.0.0.1/fiz/brew-off.html", errors);
			}
		}
	}
}
