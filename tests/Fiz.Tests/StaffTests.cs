/*
 * Drives the game through GameSession with scripted clicks, waits, typing and screen looks, then
 * asserts on the labels each look prints, covering hiring, firing, levelling, renaming, outfits,
 * salaries and pausing. The rules tests skip the interface and build a player with Brewery, which
 * reuses the in-process player and the shared manager singletons. Brewery resets the staff, queue,
 * batch and clock, then hires brewers made by Employee. Because those singletons outlive a single
 * test, Brewery seeds its apron outfit and volunteers only once per process.
 */
using System;
using System.Linq;
using MetaFiz;
using Talbedex;
using Xunit;
using static Fiz.Tests.Commands;

namespace Fiz.Tests
{
	// Staff and the game clock: the player's jobs through the host, then the rules they rest on through the game's own classes.
	public class StaffTests
	{
		#region jobs

		// Another Thrifty Lager (bought ingredients, every craft point on yield); while one brews, this one is queued.
		static readonly string[] Brew = With(BrewThriftyLager(CraftPointsOnYield, false), "click EnqueueBatchModal/ButtonContainer/Button#1", "wait 1");

		// View Staff, on the second page: Iris Foam, who packaged with the chosen Dana Maltby and earns 15 coins a month.
		static readonly string[] ViewIris = With(OpenManageMenu(ManageItem.ViewStaff), "click HireMenu/NextItemButton", "wait 1");

		[Fact]
		public void PageThroughThoseForHireAndHireInPlaceOfSomeone()
		{
			using (var session = new GameSession())
			{
				// Paused, so that no sale or salary moves the coins; the first page turned by a leftward swipe.
				string[] screens = Screens(session.Play(With(PastTutorial(true), "click TopBarMenu/RightAnchor/PauseButton", OpenManageMenu(ManageItem.HireStaff), "screen", "drag HireMenu/DescriptionText HireMenu/DescriptionText", "wait 1",
					"click HireMenu/HireButton", "wait 1", "screen", "click InsufficientFundsModal/ButtonContainer/Button", "click HireMenu/NextItemButton", "wait 1",
					"click HireMenu/HireButton", "wait 1", "screen", "click MustFireBeforeHiringModal/ButtonContainer/Button#1", "wait 1",
					"click HireMenu/NextItemButton", "wait 1", "screen", "click HireMenu/HireButton", "wait 1", "screen",
					"click FireAndHireModal/ButtonContainer/Button#1", "wait 2", "screen")));
				// The screens are read in the order of the screen commands: the first hire page,
				// Hank with the funds modal, Bea's must-fire message, the in-place-of list, the
				// firing confirmation and the brewery afterwards.
				Assert.Contains("TopBarMenu/LeftAnchor/Name: Hire Employees 1 / 2", screens[0]);
				Assert.Contains("HireMenu/HireButton/Label: Hire [ffffff]`[-]300", screens[0]);
				Assert.Contains("HireMenu/Title: Hank Lautern", screens[1]);
				Assert.Contains("InsufficientFundsModal/Title: Insufficient Funds", screens[1]);
				Assert.Contains("MustFireBeforeHiringModal/Message: You must always have 4 employees total to run the brewery, so you'll need to choose someone to fire before hiring Bea Bottleby.", screens[2]);
				Assert.Contains("TopBarMenu/LeftAnchor/Name: Hiring Bea In Place Of... 2 / 3", screens[3]);
				Assert.Contains("HireMenu/Title: Otto Brauer", screens[3]);
				Assert.Contains("FireAndHireModal/Title: Firing: Otto Brauer", screens[4]);
				Assert.Contains("UI Root/CharacterContainer/Bea Bottleby/", screens[5]);
				Assert.DoesNotContain("UI Root/CharacterContainer/Otto Brauer/", screens[5]);
				Assert.Contains("NotificationBanner/Wrapper/Label: Fired Otto Brauer.", screens[5]);
				// With the clock paused, the drop between the confirmation and the final look is
				// exactly Bea's 300-coin fee.
				Assert.Equal(Coins(screens[4]) - 300, Coins(screens[5]));
			}
		}

		[Fact]
		public void FireOnlyWhenNotBrewingAndPickTheReplacement()
		{
			using (var session = new GameSession())
			{
				// The first Brew starts a batch and the second queues one with Iris on it, so the
				// first attempt to fire her offers to cancel the queue. She is still on the
				// running batch, so the 100-second wait lets it finish before the second attempt,
				// which then asks for a replacement.
				string[] screens = Screens(session.Play(With(PastTutorial(true), Brew, Brew, ViewIris, "click HireMenu/HireButton", "wait 1", "screen",
					"click CancelQueueAndFireModal/ButtonContainer/Button#1", "wait 1", "screen", "click CannotFireBatchBrewingModal/ButtonContainer/Button", "wait 100",
					"click BatchCompleteModal/X", "wait 1", ViewIris, "click HireMenu/HireButton", "wait 1", "screen",
					"click MustHireBeforeFiringModal/ButtonContainer/Button#1", "wait 1", "screen", "click HireMenu/HireButton", "wait 1",
					"click FireAndHireModal/ButtonContainer/Button#1", "wait 2", "screen")));
				Assert.Contains("CancelQueueAndFireModal/Message: Iris Foam is scheduled to brew the next batch of Thrifty Lager.", screens[0]);
				Assert.Contains("CannotFireBatchBrewingModal/Message: Iris Foam is currently working on brewing Thrifty Lager.", screens[1]);
				// The queued batch is gone after the cancel, even though Iris could not be fired
				// yet.
				Assert.Contains("[666666]Queued:[-] [666666]None[-]", screens[1]);
				Assert.Contains("UI Root/CharacterContainer/Iris Foam/", screens[1]);
				Assert.Contains("MustHireBeforeFiringModal/Title: Hire Required", screens[2]);
				Assert.Contains("TopBarMenu/LeftAnchor/Name: Replacing Iris With... 1 / 2", screens[3]);
				Assert.Contains("UI Root/CharacterContainer/Bea Bottleby/", screens[4]);
				Assert.DoesNotContain("UI Root/CharacterContainer/Iris Foam/", screens[4]);
			}
		}

		[Fact]
		public void LevelUpSpendsThePointsAndRaisesTheSalary()
		{
			using (var session = new GameSession())
			{
				// One brewed batch gives Iris enough XP for level 2. Her single point goes on
				// StatBar1, which moves from 3 to 4, and after saving the level-up button is gone.
				string[] screens = Screens(session.Play(With(PastTutorial(true), Brew, "wait 100", "click BatchCompleteModal/X", "wait 1", ViewIris, "screen",
					"click HireMenu/LevelUpButton", "wait 1", "click LevelUpModal/LevelUpModalContents/StatBar1", "wait 1", "screen",
					"click LevelUpModal/LevelUpModalContents/SaveButton", "wait 1", "screen")));
				Assert.Contains("HireMenu/StatBarXp/LevelText: Level 2", screens[0]);
				Assert.Contains("HireMenu/LevelUpButton: (button)", screens[0]);
				Assert.Contains("LevelUpModal/LevelUpModalContents/StatBar1/StatNumber: 3 + 1", screens[1]);
				// Salary compounds per level and rounds down: 15 × 1.07 = 16.05 gives 16 here, and
				// 100 × 1.07^9 ≈ 183.8 gives the 183 checked below.
				Assert.Contains("LevelUpModal/LevelUpModalContents/SalaryLabel: Monthly Salary:\\n`15 => `16", screens[1]);
				Assert.Contains("HireMenu/StatBar1/StatNumber: 4", screens[2]);
				Assert.Contains("HireMenu/SalaryText: Monthly Salary: ` 16", screens[2]);
				Assert.DoesNotContain("HireMenu/LevelUpButton", screens[2]);
			}
			// 7% more for each level over the first, rounded down: not 163 (7% of the base a level), nor 184.
			Assert.Equal(183, MetaEmployeeManager.GetSalary(100, 10));
		}

		[Fact]
		public void RenameWithTheTextModalButNotToNothing()
		{
			using (var session = new GameSession())
			{
				// The second rename clicks the field and submits without typing anything new, yet
				// the later look still reads Iris Suds.
				string[] screens = Screens(session.Play(With(PastTutorial(true), ViewIris, "click HireMenu/PencilButton", "wait 1", "screen",
					"type EnterTextModal/EnterTextModalContents Iris Suds", "wait 1", "click HireMenu/PencilButton", "wait 1",
					"click EnterTextModal/EnterTextModalContents", "click EnterTextModal/ButtonContainer/Button", "wait 1", "screen")));
				Assert.Contains("EnterTextModal/Title: Rename Employee", screens[0]);
				Assert.Contains("EnterTextModal/EnterTextModalContents: Iris Foam", screens[0]);
				Assert.Contains("HireMenu/Title: Iris Suds", screens[1]);
			}
		}

		[Fact]
		public void ChangeAnOutfitAndKeepIt()
		{
			using (var session = new GameSession())
			{
				string[] screens = Screens(session.Play(With(PastTutorial(true), ViewIris, "click HireMenu/HangerButton", "wait 1", "screen",
					"click OutfitsMenu/Grid/SubMenuOption#2", "wait 1", "click TopBarMenu/LeftAnchor/BackButton", "wait 1", "screen")));
				Assert.Contains("TopBarMenu/LeftAnchor/Name: Change Outfit for Iris Foam", screens[0]);
				Assert.Contains("OutfitsMenu/Grid/SubMenuOption#2/label: Lab Coat", screens[0]);
				// Matching the labcoat_ prefix checks both the menu preview and the brewery
				// figure, whatever frame name follows.
				Assert.Contains("HireMenu/CharacterSprite/sprite: [labcoat_", screens[1]);
				Assert.Contains("UI Root/CharacterContainer/Iris Foam/spriteContainer/sprite: [labcoat_", screens[1]);

				// A second Play on the same session continues from the save, so the outfit must
				// have been stored.
				string screen = session.Play(With(Continue, "screen"));
				Assert.Contains("UI Root/CharacterContainer/Iris Foam/spriteContainer/sprite: [labcoat_", screen);
			}
		}

		[Fact]
		public void MonthsPassSalariesArePaidAndTheUnpaidLeave()
		{
			using (var session = new GameSession())
			{
				// Without the analytics coins, a few hundred coins last about ten months of 45 coins' salaries.
				string[] month = { "wait 40", "screen", "click NoFundsWarningModal/ButtonContainer/Button", "click NoFundsFiringModal/ButtonContainer/Button", "wait 1" };
				string[] screens = Screens(session.Play(With(PastTutorial(false), "screen", Enumerable.Repeat(month, 16).SelectMany(x => x).ToArray())));
				// A month is 40 seconds: a wait of 41 moves the date on one month, or two at the edge of one.
				Assert.InRange(Month(screens[1]) - Month(screens[0]), 1, 2);
				// At some look exactly one month passed and exactly 45 coins went, the staff's
				// combined salary.
				Assert.Contains(Enumerable.Range(1, screens.Length - 1), i => Month(screens[i]) == Month(screens[i - 1]) + 1 && Coins(screens[i]) == Coins(screens[i - 1]) - 45);
				// The index must be above 0 because the first look comes before any month ends;
				// the look after it shows Iris quitting and Vic Volunteer taking her place.
				int warned = Array.FindIndex(screens, x => x.Contains("NoFundsWarningModal/Title: Out Of Funds!"));
				Assert.True(warned > 0);
				Assert.Contains("(Paused)", screens[warned]);
				Assert.Contains("UI Root/CharacterContainer/Iris Foam/", screens[warned]);
				Assert.Contains("NoFundsFiringModal/Message: It's time to pay your employees' salary of [ffffff]`[-]45, but you can't afford it!\\n\\nIris Foam isn't happy about it and has decided to quit!\\n\\nVic Volunteer will work in her place", screens[warned + 1]);
				Assert.Contains("UI Root/CharacterContainer/Vic Volunteer/", screens[warned + 1]);
				Assert.DoesNotContain("UI Root/CharacterContainer/Iris Foam/", screens[warned + 1]);
				// The saved player-created Iris is hireable again after quitting.
				Assert.True(session.Saved<DOMetaManager<MetaEmployee>>("-2-metaEmployees.bytes").array.Single(x => x.Name == "Iris Foam" && x.PlayerCreated).hireable);
			}

			// Through the game's classes: no salary before the month's end, paused time, and an unpaid brewer who quits once the batch is brewed.
			MetaPlayer p = Brewery(0, 30, 20);
			// Salaries of 0, 30 and 20 total 50 a month; the staff array is kept to check later
			// that nobody leaves it.
			int[] staff = p.staffIds;
			p.softCash = 100;
			// 39 seconds of a 40-second month pay nothing; the 40th crosses into month 1 and takes
			// 100 - 50 = 50.
			p.AddGameTime(39f, false);
			Assert.False(FizMain.MonthChangedThisFrame);
			Assert.Equal(100, p.softCash);
			p.AddGameTime(1f, false);
			Assert.True(FizMain.MonthChangedThisFrame);
			Assert.Equal(50, p.softCash);

			// Paused, only the time played counts.
			float played = p.timePlayedSeconds;
			// Paused time adds to timePlayedSeconds but leaves the month at 1.
			p.AddGameTime(100f, true);
			Assert.Equal(1, p.GetMonths(), 3);
			Assert.Equal(played + 100f, p.timePlayedSeconds);

			// Unpaid again while a batch brews: the first salaried one quits once it is done.
			p.softCash = 0;
			// With one warning already counted and a batch brewing, staff[1], the first with a
			// salary, is flagged to quit after the brew rather than leaving now.
			p.noFundsWarningCount = 1;
			BrewingManager.Instance.currentBatch = new MetaBeerBatch();
			p.AddGameTime(40f, false);
			Assert.True(MetaEmployeeManager.Instance.Get(staff[1]).isQuittingAfterBrew);
			// The staff array is unchanged while the flag waits for the brew to end.
			Assert.Equal(staff, p.staffIds);
			BrewingManager.Instance.currentBatch = null;
			NotificationBanner.Instance.Enabled = true;

			// Fast Mode: 25 seconds a month from the month reached.
			p.ChangeMonthInSeconds(25f);
			// Changing the rate keeps the month already reached, 2, and counts 25-second months
			// from there.
			Assert.Equal(2, p.GetMonths(), 3);
			p.AddGameTime(25f, false);
			Assert.Equal(3, p.GetMonths(), 3);
		}

		[Fact]
		public void PauseAndResumeFromTheTopBar()
		{
			using (var session = new GameSession())
			{
				string[] screens = Screens(session.Play(With(PastTutorial(true), "screen", "click TopBarMenu/RightAnchor/PauseButton", "wait 1", "screen", "wait 80", "screen",
					"click TopBarMenu/RightAnchor/PauseButton", "wait 41", "screen")));
				Assert.DoesNotContain("(Paused)", screens[0]);
				Assert.StartsWith("(Paused)  ", Label(screens[1], "TopBarMenu/RightAnchor/Status"));
				Assert.Contains("UI Root/Camera/PauseButton/Label: Play", screens[1]);
				Assert.Equal(Label(screens[1], "TopBarMenu/RightAnchor/Status"), Label(screens[2], "TopBarMenu/RightAnchor/Status"));
				Assert.DoesNotContain("(Paused)", screens[3]);
				Assert.InRange(Month(screens[3]) - Month(screens[0]), 1, 2);
			}
		}

		#endregion

		#region rules

		// The host's scene in this process, a player in the garage (GameSession.InProcessPlayer) and the three volunteers; then a new staff of these monthly salaries, at 40 seconds a month from month 0.
		static MetaPlayer Brewery(params int[] salaries)
		{
			MetaPlayer p = GameSession.InProcessPlayer();
			// The outfit 9301 and volunteers -3, -4 and -5 are added only when the outfit is
			// missing, since the managers persist across tests.
			if (MetaOutfitManager.Instance.Get(9301) == null)
			{
				CharacterAnimation frames = new CharacterAnimation { frameSpriteNames = new[] { "apron_1" } };
				MetaOutfitManager.Instance.Add(new MetaOutfit { id = 9301, Name = "Apron", isDefault = true, idle = frames, walking = frames, working = frames, celebrate = frames });
				foreach (int id in new[] { -3, -4, -5 })
				{
					MetaEmployeeManager.Instance.Add(new MetaEmployee { id = id, Name = "Volunteer " + -id, defaultOutfitId = 9301, outfitId = 9301, attributes = new EmployeeAttributes(), PlayerCreated = true });
				}
			}
			// Change to the garage only when another scene is current.
			if (FizMain.Instance.CurrentScene != SceneBaseSingleton<GarageScene>.Instance)
			{
				FizMain.Instance.ChangeScene(EScene.Garage);
			}
			// The current staff's game objects are destroyed before the list is cleared, so no
			// figures from an earlier test remain.
			FizMain.staff.ForEach(x => UnityEngine.Object.Destroy(x.go));
			FizMain.staff.Clear();
			p.staffIds = new int[0];
			p.noFundsWarningCount = 0;
			p.queuedBatch = null;
			BrewingManager.Instance.currentBatch = null;
			// The clock restarts at month 0 with 40-second months, which the month arithmetic in
			// these tests relies on.
			p.monthInSeconds = 40f;
			p.baseMonth = 0f;
			p.gameTimeSecondsAtCurrentMonthInSecondsRate = 0f;
			foreach (int salary in salaries)
			{
				p.HireStaffMember(Employee(salary), false);
			}
			return p;
		}

		static MetaEmployee Employee(int salary)
		{
			// Each brewer is a new player item in the shared employee manager, named with its
			// negated id, dressed in the apron, given blank attributes and made fireable.
			MetaEmployee e = MetaEmployeeManager.Instance.AddNewPlayerItem();
			e.Name = "Brewer " + -e.id;
			e.pronoun = "she";
			e.monthlySalaryBase = salary;
			e.defaultOutfitId = e.outfitId = 9301;
			e.attributes = new EmployeeAttributes();
			e.fireable = true;
			return e;
		}

		[Fact]
		public void XpRaisesTheLevelAndGivesAPointALevelUpToTen()
		{
			MetaPlayer p = Brewery();
			p.playthru = 1;
			MetaEmployee e = Employee(15);
			// At playthru 1, 369 XP leaves the employee at level 1, and one more reaches level 2
			// with its point; another 600 reaches level 3.
			Assert.False(e.AddXp(369));
			Assert.Equal(1, e.level);
			Assert.True(e.AddXp(1));
			Assert.Equal(2, e.level);
			Assert.Equal(1, e.pointsToSpend);
			Assert.True(e.AddXp(600));
			Assert.Equal(3, e.level);
			Assert.Equal(2, e.pointsToSpend);
			// A large grant stops at level 10 with 9 unspent points, one per level gained; after
			// that, AddXp returns false and leaves xp unchanged.
			e.AddXp(100000);
			Assert.Equal(10, e.level);
			Assert.Equal(9, e.pointsToSpend);
			float xp = e.xp;
			Assert.False(e.AddXp(1000));
			Assert.Equal(xp, e.xp);
		}

		[Fact]
		public void HiringChargesTheFeeAndTakesOnACopy()
		{
			MetaPlayer p = Brewery(0, 15, 15);
			MetaEmployee candidate = MetaEmployeeManager.Instance.Add(new MetaEmployee { id = 9302, Name = "Bea Bottleby", pronoun = "she", monthlySalaryBase = 30,
				defaultOutfitId = 9301, outfitId = 9301, attributes = new EmployeeAttributes { dexterity = 7 }, hireable = true, rewardId = 9303 });
			MetaRewardManager.Instance.Add(new MetaReward { id = 9303, Name = "Hire Bea", softPrice = 300 });
			p.softCash = 1000;
			int hires = p.numHires;
			// The fee string takes reward 9303's softPrice in the coin markup.
			Assert.Equal("[ffffff]`[-]300", candidate.GetHiringFeeString());

			// Granting the candidate's reward and then hiring take the 300 fee between them: 1000
			// becomes 700.
			MetaRewardManager.Instance.GetReward(candidate.GetReward(), null, null);
			p.HireStaffMember(candidate);
			Assert.Equal(700, p.softCash);
			Assert.Equal(hires + 1, p.numHires);
			Assert.False(candidate.hireable);
			MetaEmployee hired = MetaEmployeeManager.Instance.Get(p.staffIds.Last());
			Assert.True(hired.PlayerCreated);
			// The staff gets a player-created copy that records the candidate's id and keeps its
			// attributes, and the candidate stops being hireable.
			Assert.Equal(9302, hired.copiedFromId);
			Assert.Equal(7, hired.attributes.dexterity);

			// Volunteers are no hires.
			p.HireStaffMember(MetaEmployeeManager.Instance.Get(-3));
			Assert.Equal(hires + 1, p.numHires);
			// The candidate is removed from the shared manager so that later tests do not meet it.
			MetaEmployeeManager.Instance.Remove(candidate);
		}

		[Fact]
		public void TheFirstVolunteerNotOnTheStaffStepsIn()
		{
			MetaPlayer p = Brewery();
			// Volunteers are tried in the order -3, -4, -5, and the first one missing from
			// staffIds is returned, wherever the others sit in the array.
			p.staffIds = new[] { -2, -6 };
			Assert.Equal(-3, p.GetVolunteerToHire().id);
			p.staffIds = new[] { -3, -6 };
			Assert.Equal(-4, p.GetVolunteerToHire().id);
			p.staffIds = new[] { -4, -3 };
			Assert.Equal(-5, p.GetVolunteerToHire().id);
		}

		#endregion
	}
}
