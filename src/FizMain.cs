/*
 * Acts as the game's top-level controller. On startup it scales the UI to the screen and
 * initializes saving, falling back to backup files with an explanatory modal if that fails, then
 * loads options and shows the splash and title screens. CreateGame adds a player record and defers
 * new-game setup until the save system reports a load. StartGame then rebuilds the HUD, scene and
 * staff characters from the loaded user, resumes brewing and re-evaluates challenges, and
 * WhenReady runs half a second later. Each frame, Update advances game time and ticks the
 * simulation managers only while the game clock runs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Talbedex;
using MetaFiz;

public class FizMain : MonoBehaviour
{
	/// <summary>
	/// Signature for a method returning an iterator, so callers can hand CallCoroutine a method
	/// group and have it run as a Unity coroutine on this component.
	/// </summary>
	public delegate IEnumerator IEnumeratorDelegate();

	public AudioSourceWrapper music;
	/// <summary>
	/// Characters built for the loaded game's staff. Being static, it outlives one game: StartGame
	/// destroys and clears it before refilling it, and ChangeScene shows or hides every entry.
	/// </summary>
	public static List<CharacterBase> staff = new List<CharacterBase>();
	public UIRoot uiRoot;
	/// <summary>
	/// Pool of floating text instances; ExitGame releases all of them when leaving for the title
	/// screen.
	/// </summary>
	public InstancePool<FloatingText> floatingTextPool = new InstancePool<FloatingText>();
	public bool quickBrewing = false;
	/// <summary>
	/// Invoked once per frame from Update when set, after game time is advanced and before the HUD
	/// refresh.
	/// </summary>
	public System.Action onUpdate;
	public DOQualityFormulae qualityFormulae;
	public DOBatchSaleFormulae batchSaleFormulae;
	/// <summary>
	/// Run after the next end-of-frame save completes. Update copies and clears it before invoking,
	/// so it fires once, and a handler can assign a new one without it being wiped.
	/// </summary>
	public System.Action onSaveOneShot;
	/// <summary>
	/// While true, writes to GameClockEnabled are ignored.
	/// </summary>
	private bool _gameClockEnabledLocked = false;
	public PauseButton pauseButton;

	#region Meta Data Properties
	/// <summary>
	/// VersionString includes this only when it is above zero, and CreateGame stamps it into each
	/// new player record.
	/// </summary>
	public static readonly int kVersionRevision = 1;
	private const string kGAPropertyIdDev = "GA_PROPERTY_ID_DEV";
	private const string kGAPropertyIdProd = "GA_PROPERTY_ID_PROD";
	private const string kVersionString = "";
	public const int kVersionMajor = 1;
	public const int kVersionMinor = 0;
	#endregion
	private const string kFirstInstallKey = "FizFirstInstall";
	public const int kGameSlots = 3;

	/// <summary>
	/// Looked up on every access by the save manager's loaded player id. Update checks it for null,
	/// so it can be absent when no game is loaded.
	/// </summary>
	public static MetaPlayer User {
		get {
			return MetaPlayerManager.Instance.Get(SaveManager.Instance.LoadedPid);
		}
	}		

	public static bool MonthChangedThisFrame { get; set; }
	public static CharacterBase GetCharacter (int id)
	{
		// Linear search by employee id; returns null when no character in staff has that id.
		return staff.FirstOrDefault (x => x.metaEmployee.id == id);
	}

	#region version numbers
	/// <summary>
	/// With major 1, minor 0 and revision 1 this yields "1.0.1"; with a revision of 0 it would
	/// yield "1.0".
	/// </summary>
	public static string VersionString
	{
		get
		{
			if (kVersionRevision > 0)
			{
				return string.Format("{0}{1}.{2}.{3}", string.Empty, kVersionMajor, kVersionMinor, kVersionRevision);
			}
			else
			{
				return string.Format("{0}{1}.{2}", string.Empty, kVersionMajor, kVersionMinor);
			}
		}
	}
	#endregion

	#region properties
	public static FizMain Instance { get; private set; }
	public SceneBase CurrentScene { get; private set; }
	public MetaFiz.EScene SceneType { get; private set; }
	public bool SaveWhenAppropriateNeeded { get; set; }
	public bool SaveAtEndOfFrame { get; set; }
	/// <summary>
	/// Locking also hides the pause button and unlocking shows it, so the player cannot toggle the
	/// clock while it is locked.
	/// </summary>
	public bool GameClockEnabledLocked 
	{
		get
		{
			return this._gameClockEnabledLocked;
		}
		set
		{
			this._gameClockEnabledLocked = value;
			this.pauseButton.Visible = !value;
		}
	}

	public bool HasExitedGame { get; private set; }

	private bool _gameClockEnabled = false;
	public bool GameClockEnabled
	{
		get
		{
			return this._gameClockEnabled;
		}
		set
		{
			// While locked, the whole setter is a no-op, including the indicator and label
			// updates. This is why StartGame unlocks before enabling, and ExitGame disables before
			// locking.
			if (GameClockEnabledLocked)
			{
				return;
			}
			
			this._gameClockEnabled = value;
			if (value == false)
			{
				// The pause indicator appears only once the new user tutorial is done. Reading
				// User here means a game must be loaded when the clock is stopped.
				if (FizMain.User.tutorialStep == ETutorialStep.DoneNewUserTutorial)
				{
					PauseIndicator.Instance.Visible = true;
				}
			}
			else
			{
				PauseIndicator.Instance.Visible = false;
			}
			// The label is refreshed after every accepted change, whether the clock was started or
			// stopped.
			this.pauseButton.UpdateLabel();
		}
	}
	#endregion

	#region iteration functions
	public void CallCoroutine (IEnumeratorDelegate del)
	{
		// The coroutine is started by method name, with the delegate passed as its single
		// argument, which also lets a string-based StopCoroutine halt it.
		base.StartCoroutine("EnumeratorCoroutine", del);
	}
	public IEnumerator EnumeratorCoroutine (IEnumeratorDelegate del)
	{
		// Returns the delegate's iterator unchanged, so Unity steps through it as the coroutine
		// body.
		return del();
	}
	#endregion

	void OnApplicationPause (bool isPaused)
	{
		if (isPaused)
		{
			// The flag is set only around this one save and reset right after, so later saves take
			// their normal path.
			SaveManager.Instance.SaveWithoutEnumeration = true;
			SaveManager.Instance.Save ();
			SaveManager.Instance.SaveWithoutEnumeration = false;
		}
	}

	void OnApplicationQuit ()
	{
		// Clears an in-progress recipe selection before the final save, the same step ExitGame
		// takes.
		if (UIManager.Instance.CurrentMenu == BrewMenu.Instance)
		{
			BrewMenu.Instance.ClearRecipeSelection ();
		}

		SaveManager.Instance.SaveWithoutEnumeration = true;
		SaveManager.Instance.Save ();
		SaveManager.Instance.SaveWithoutEnumeration = false;
	}

	#region initialize
	void Awake ()
	{
		// Set in Awake so other components can reach Instance during their own Start.
		Instance = this;

		// One fewer thread than processor cores, e.g. 3 on a four-core device, or 0 on a
		// single-core one.
		Loom.maxThreads = SystemInfo.processorCount - 1;
		SerializationUtils.GetInternalStoragePath ();
	}
	
	void Start ()
	{
		// Layout targets a 3:2 screen with a manual height of 640. A narrower screen enlarges the
		// height: at 4:3 the ratio is 1.333, so 1.5/1.333*640 gives 720. The scene and character
		// containers then move by (720-640)/2 = 40 on Y.
		float screenRatio = (float)Screen.width / (float)Screen.height;
		if (screenRatio < 1.5f)
		{
			// lower than 3:2
			this.uiRoot.manualHeight = Mathf.RoundToInt(1.5f/screenRatio*this.uiRoot.manualHeight);
			SceneBase.SceneContainer.SetLocalPositionY((this.uiRoot.manualHeight - 640) / 2);
			CharacterBase.CharacterContainer.SetLocalPositionY((this.uiRoot.manualHeight - 640) / 2);
		}
		else
		{
			this.uiRoot.manualHeight = 640;
		}

		// The key's presence marks that the app has run before; its stored value is never read.
		// The event is therefore sent only while the preference is absent.
		if (!PlayerPrefs.HasKey(FizMain.kFirstInstallKey))
		{
			Analytics.TrackEvent("Gameplay", "First Install");
			PlayerPrefs.SetInt(FizMain.kFirstInstallKey, 0);
		}
		
		// If initialization fails, players are loaded from backup. On success a recovery modal is
		// shown and the recovered players are saved. Otherwise an error modal is shown and Start
		// returns early, skipping the options, title screen and music.
		if (!SaveManager.Instance.Initialize ())
		{
			Log.Error ("SaveManager failed to initialize.");

			// check backup
			SaveManager.Instance.LoadFromBackup = true;
			if (MetaPlayerManager.Instance.Load () && MetaPlayerManager.Instance.PostLoad ())
			{
				// Backup mode stays on until the save system next reports a load, so the first
				// game load also reads from backup.
				SaveManager.Instance.RegisterOnLoaded(() => {
				    SaveManager.Instance.LoadFromBackup = false;
				});
				
				ModalBase mb = new ModalBase();
				mb.DestroyOnHide = true;
				mb.PrefabGo.name = "LoadedPlayersFromBackupModal";
				mb.SetDimensions(600, 400);
				mb.AddButton("Okay", (go) => {
					mb.Hide();
				});
				mb.SetText("Problem Loading!", 
				"Your games were unable to be loaded normally.  This can happen if your device loses power while saving, or in other rare circumstances.\n\n"
				+ "We've loaded the backup files, but you may have lost a minute or two of progress.");
				mb.Show();
				mb.HideX();
				// Table layout is deferred through Utils.CallLater. Z is set to -400, the same
				// value the failure modal uses.
				Utils.CallLater(mb.RepositionTable);
				mb.PrefabGo.transform.SetLocalPositionZ(-400);
				MetaPlayerManager.Instance.Save();
			}
			else
			{
				ModalBase mb = new ModalBase();
				mb.DestroyOnHide = true;
				mb.PrefabGo.name = "FailedToLoadPlayersFromBackupModal";
				mb.AddButton("Support Site", delegate(GameObject go) {
					Application.OpenURL("http://helpdesk.example/support");
				});
				mb.SetDimensions(600, 450);
				mb.SetText("Cannot Load Games", 
				"We are unable to load your games, and we are also unable to load their backup files.  This can happen if your device loses power while saving, or " +
				"in other rare circumstances.\n\nYour progress may have been lost.\n\nFor more info, please contact us by emailing support@helpdesk.example or by " +
				"going to the support site.");
				mb.Show();
				mb.HideX();
				Utils.CallLater(mb.RepositionTable);
				mb.PrefabGo.transform.SetLocalPositionZ(-400);
				// Returning here leaves the title screen unpopulated and no music playing.
				return;
			}
		}

		// -1 means no previous player. Otherwise options are loaded under a key prefixed with that
		// id and unloaded again at the end of Start.
		int pid = SaveManager.Instance.LastPlayerId;
		if (pid != -1)
		{
			OptionsManager.Instance.Load (pid + OptionsManager.Instance.GetKeyNameWithoutLoadedPid ());
		}

		this.qualityFormulae = new DOQualityFormulae ();
		this.batchSaleFormulae = new DOBatchSaleFormulae ();

		TitleScreenMenu.Instance.Populate();
		SplashScreenMenu.Instance.Show ();

		this.music = Audio.Instance.PlayMusic ("music_track_1");

		OptionsManager.Instance.Unload ();
	}
	
	/// <summary>
	/// Adds a player record stamped with the current version numbers. New-game data is not built
	/// here but in a callback that runs when the save manager next reports a load. This matters
	/// because InitializeNewGameData works through User, which resolves via the loaded player id. A
	/// non-null previous game turns the setup into a carry-over playthrough.
	/// </summary>
	public MetaPlayer CreateGame (MetaPlayer fromOldGame)
	{
		Analytics.TrackEvent("Gameplay", "Create Game");
		MetaPlayer player = MetaPlayerManager.Instance.AddNewPlayerItem ();
		player.versionMajor = kVersionMajor;
		player.versionMinor = kVersionMinor;
		player.versionRevision = kVersionRevision;

		SaveManager.Instance.RegisterOnLoaded(() => {
			InitializeNewGameData (fromOldGame);
		});

		return player;
	}

	public void StartGame ()
	{
		// The default entry point re-evaluates every challenge category.
		StartGame (true);
	}

	public void StartGame (bool checkAllChallenges)
	{
		Analytics.TrackEvent("Gameplay", "Start Game");
		Log.Info ("Starting game: " + User.Name);

		TopBarMenu.Instance.InitValues ();

		TopBarMenu.Instance.TitleText = User.Name;
		TopBarMenu.Instance.UpdateStatusTimeAndMoney ();

		// Must unlock before enabling, because the GameClockEnabled setter ignores writes while
		// locked, and ExitGame leaves it locked.
		GameClockEnabledLocked = false;
		GameClockEnabled = true;
		this.pauseButton.Visible = true;
		NotificationBanner.Instance.ClearQueue ();
		NotificationBanner.Instance.Enabled = true;
		ChallengeAlert.Instance.ClearQueue ();
		ChallengeAlert.Instance.Enabled = true;

		// the loaded game's scene and staff
		ChangeScene (User.mainScene);
		// Characters from a previous session are destroyed and the static list emptied, then one
		// character is requested per staff id on the user record.
		staff.ForEach (x => Destroy (x.go));
		staff.Clear ();
		foreach (int id in User.staffIds)
		{
			User.AddStaffMemberAsCharacter (MetaEmployeeManager.Instance.Get (id));
		}

		// Only the first batch reporting IsBrewing is resumed.
		MetaBeerBatch batch = MetaBeerBatchManager.Instance.Data.FirstOrDefault(x => x.IsBrewing());
		if (batch != null)
		{
			BrewingManager.Instance.ResumeBrewing (batch, true);
		}
	
		if (checkAllChallenges)
		{
			CheckAllChallenges ();
		}

		TitleScreenMenu.Instance.LoadGameComplete = true;
		// WhenReady runs half a second after LoadGameComplete is set.
		Utils.CallLater(WhenReady, 0.5f);
	}

	public void WhenReady ()
	{
		// With fewer staff than kMaxStaff, the intro plays. The clock's backing field is then
		// cleared directly, bypassing the lock check, pause indicator and label update in the
		// setter. Otherwise play starts with no menu open.
		if (User.staffIds.Length < MetaPlayerManager.kMaxStaff)
		{
			TitleScreenMenu.Instance.Hide(EAnimationStyle.Left);
			ShowIntro ();
			this._gameClockEnabled = false;
		}
		else
		{
			UIManager.Instance.ChangeMenu (NoMenu.Instance);
		}

		// The tutorial is resumed in both branches.
		TutorialManager.Instance.ResumeTutorial ();

		Audio.Instance.PlaySfx ("cap_pop_off", 1, 0.05f, false, 1);

		if (User.careerComplete)
		{
			MetaTipManager.Instance.ShowTip("careerComplete");
		}
	}

	private void CheckAllChallenges ()
	{
		// Categories called without an argument are evaluated on their own. Currency, employee and
		// misc take User. Beer-batch challenges run only when a highest-quality batch exists.
		MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeCompletion>();
		MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeCurrency>(User);
		MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeEmployee>(User);
		MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeMarketplace>();
		MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeMisc>(User);
		MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeRecipe>();
		MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeSale>();

		MetaBeerBatch highestBatch = MetaBeerBatchManager.Instance.HighestQualityBatch;
		if (highestBatch != null)
		{
			MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeBeerBatch>(highestBatch);
		}
	}

	private void ChooseCharacter ()
	{
		// Configures the hire menu so the player picks a single character from the default pool;
		// it runs after the intro character leaves.
		HireMenu.Instance.HireOnlyOnce = true;
		HireMenu.Instance.ChooseCharacter = true;
		HireMenu.Instance.Populate (true, MetaEmployeeManager.kDefaultEmployeesToChooseFrom);
		UIManager.Instance.ChangeMenu (HireMenu.Instance);
	}

	/// <summary>
	/// Plays the scripted intro on the Intro scene with a temporary character that is never added
	/// to staff. The greeting comes 4 s after start. Once the character reaches the origin, lines
	/// follow at 4, 10, 16 and 22.5 s after arrival, and then it walks off to x -3000.
	/// </summary>
	private void ShowIntro ()
	{
		this.ChangeScene(MetaFiz.EScene.Intro);
		ScrollingBackgroundMenu.Instance.FadeClear(2);
		Audio.Instance.PlaySfx("notification_3", 0.25f);

		MetaEmployee welcomingEntity = new MetaEmployee();
		welcomingEntity.defaultOutfitId = MetaOutfitManager.kCUOutfitId;
		welcomingEntity.outfitId = welcomingEntity.defaultOutfitId;
		// Gets its own UIPanel and is placed under the scene container, at the scene node nearest
		// 60% of screen width.
		CharacterBase cb = new CharacterBase(welcomingEntity);
		cb.go.AddComponent<UIPanel>();
		cb.go.transform.parent = SceneBase.SceneContainer;
		cb.controller.AlignTo(CurrentScene.GetNearestNode(new Vector3(Screen.width*0.6f, 0, 0), false, true).transform);
		cb.go.transform.SetLocalPositionZ(19);
		cb.go.transform.Find("speech").SetLocalPositionZ(-30);
		// The depth updater is disabled so the fixed depth and Z set here hold. Movement and
		// animation are allowed while paused because WhenReady clears the game clock right after
		// calling this method.
		cb.spriteContainer.GetComponent<SpriteDepthUpdater>().enabled = false;
		cb.sprite.depth = -1;
		cb.controller.allowMovementWhenPaused = true;
		cb.controller.SpriteAnimation.animateDuringPause = true;
		cb.go.transform.localScale = new Vector3(1.5f, 1.5f, 1);

		// The regular characters stay hidden while the intro runs and are shown again when the
		// intro character leaves.
		CharacterBase.CharacterContainer.gameObject.SetVisible(false);

		Utils.CallLater(() => {
			cb.Speak("Greetings!", EForceSpeechDirection.Right);
		}, 4);

		cb.controller.MoveTo(Vector3.zero, false, () => {
			cb.Speak("My name is Cyrus Uprum.");
			Utils.CallLater(() => {
				cb.controller.SpriteAnimation.ChangeState(EAnimationState.Working);
				cb.Speak("I'm well known in this area as a brewer and host of notable brewing events.");
			}, 4);
			Utils.CallLater(() => {
				cb.controller.SpriteAnimation.ChangeState(EAnimationState.Celebrate);
				cb.Speak("I also help out new brewers such as yourself, but we'll get more acquainted later.");
			}, 10);
			Utils.CallLater(() => {
				cb.controller.SpriteAnimation.ChangeState(EAnimationState.Idle);
				cb.Speak("For now it's time to get started in your own brewery!  First choose your Character, then we'll go over the basics.");
			}, 16);
			Utils.CallLater(() => {

				cb.Speak ("Have fun!");

				Utils.CallLater (() => {
					// The background tint starts 2.08 s after the final line.
					ScrollingBackgroundMenu.Instance.SetTint ("D9CC3C", 2.7f);
				}, 2.08f);

				cb.controller.MoveTo(new Vector3(-3000, Screen.height*0.5f, 100), false, () => {
					// The temporary character is destroyed and its references nulled before
					// switching to the Garage scene and opening character choice.
					GameObject.Destroy(cb.go);
					cb.go = null;
					cb = null;
					CharacterBase.CharacterContainer.gameObject.SetVisible(true);

					this.ChangeScene(MetaFiz.EScene.Garage);

					ChooseCharacter();
				}, false, true);
			}, 22.5f);
		});
	}

	/// <summary>
	/// Returns to the title screen. It starts an end-of-frame save of the backup, stops and then
	/// locks the clock (which also hides the pause button), and cancels pending banners and alerts.
	/// The pause indicator is hidden explicitly because stopping the clock after the tutorial would
	/// show it.
	/// </summary>
	public void ExitGame ()
	{
		this.HasExitedGame = true;

		if (UIManager.Instance.CurrentMenu == BrewMenu.Instance)
		{
			BrewMenu.Instance.ClearRecipeSelection ();
		}

		SaveManager.Instance.SaveAtEndOfFrame (SaveManager.Instance.Backup);
		GameClockEnabled = false;
		GameClockEnabledLocked = true;
		PauseIndicator.Instance.Visible = false;
		UIManager.Instance.GoToTitleScreenMenu ();
		BrewingManager.Instance.currentBatch = null;
		NotificationBanner.Instance.CancelShowing ();
		ChallengeAlert.Instance.CancelShowing ();
		
		// destroy floating text
		NGUITools.SetActive(CharacterBase.FloatingTextContainer.gameObject, false);
		this.floatingTextPool.ReleaseAll();
	}
	#endregion

	#region game initialization
	/// <summary>
	/// Runs from the callback CreateGame registers. It shuffles recipes, marks recipe and item data
	/// dirty, and grants the new player reward, logging an error if it cannot be given. It saves
	/// before any carry-over, and CreateNewGamePlus then saves again.
	/// </summary>
	private void InitializeNewGameData (MetaPlayer fromOldGame)
	{
		MetaRecipeManager.Instance.ShuffleRecipes ();
		MetaRecipeManager.Instance.Dirty = true;
		MetaItemManager.Instance.Dirty = true;

		MetaReward reward = MetaRewardManager.Instance.Get (MetaRewardManager.kNewPlayerRewardId);
		MetaRewardManager.Instance.GetReward (reward, null, () => {
			Log.Error ("Cannot give new player reward!");
		});

		if (fromOldGame == null)
		{
			// Only a fresh game equips the reward's unlocked equipment; a carry-over game
			// re-equips the old game's equipment instead.
			foreach (int id in reward.equipmentsUnlocked)
			{
				User.UseEquipment (MetaEquipmentManager.Instance.Get (id));
			}
		}

		// Quick mode is offered once any player has completed a career.
		User.quickModeOptionEnabled = MetaPlayerManager.Instance.APlayerHasCompletedCareer;

		SaveManager.Instance.Save (true);

		if (fromOldGame != null)
		{
			CreateNewGamePlus (fromOldGame);
		}
	}

	private void CreateNewGamePlus (MetaPlayer oldGame)
	{
		// Copies equipment, storage, month length, promo codes and staff ids from the old game,
		// and sets playthru to one more than the old game's. Each data manager is then replaced
		// with a copy obtained for the old game's id.
		MetaPlayer player = User;

		player.equipment = oldGame.equipment;
		player.hasSameJobsAsLastBatchButton = oldGame.hasSameJobsAsLastBatchButton;
		player.maxStorageSlots = oldGame.maxStorageSlots;
		player.monthInSeconds = oldGame.monthInSeconds;
		player.playthru = oldGame.playthru + 1;
		player.promoCodesUsed = oldGame.promoCodesUsed;
		player.staffIds = oldGame.staffIds;
		player.storageSlots = oldGame.storageSlots;

		DOMetaManager<MetaEquipment> equipmentManagerCopy = MetaEquipmentManager.Instance.GetDOMetaManagerFromProto(false, oldGame.id);
		MetaEquipmentManager.Instance.AssignFrom(equipmentManagerCopy);

		// Equipment is re-applied after the equipment manager is replaced, so UseEquipment acts on
		// the copied records.
		foreach (int id in player.equipment)
		{
			player.UseEquipment (MetaEquipmentManager.Instance.Get(id));
		}

		DOMetaManager<MetaEmployee> empManagerCopy = MetaEmployeeManager.Instance.GetDOMetaManagerFromProto(false, oldGame.id);
		MetaEmployeeManager.Instance.AssignFrom(empManagerCopy);

		List<int> seenList = new List<int>();
		// Each staff member's source employee becomes hireable. seenList appends "+" only once per
		// source: two staff copied from the same employee mark it hireable twice but rename it
		// once.
		foreach (int id in player.staffIds)
		{
			MetaEmployee staffMember = MetaEmployeeManager.Instance.Get(id);
			MetaEmployee emp = MetaEmployeeManager.Instance.Get(staffMember.copiedFromId);
			emp.hireable = true;

			if (seenList.Contains(emp.id))
			{
				continue;
			}

			seenList.Add(emp.id);
			
			emp.Name = emp.Name + "+";
		}

		DOMetaManager<MetaItem> itemManagerCopy = MetaItemManager.Instance.GetDOMetaManagerFromProto(false, oldGame.id);
		MetaItemManager.Instance.AssignFrom(itemManagerCopy);
		MetaMarketplaceManager.Instance.Get(MetaMarketplaceManager.kYourBodegaID).Visible = true;
		MetaMarketplaceManager.Instance.Get(MetaMarketplaceManager.kYourBodegaID).Locked = false;

		// duplicate achievement completions for quest log
		MetaChallenge[] originalAchievements = MetaChallengeManager.Instance.Data.Where(x => x.resetOnNewGamePlus).ToArray();

		DOMetaManager<MetaChallenge> challengeManagerCopy = MetaChallengeManager.Instance.GetDOMetaManagerFromProto(false, oldGame.id);
		MetaChallengeManager.Instance.AssignFrom(challengeManagerCopy);

		foreach (MetaChallenge challenge in MetaChallengeManager.Instance.Data.Where(x => x.resetOnNewGamePlus))
		{
			MetaChallenge foundChallenge = originalAchievements.FirstOrDefault(x => x.id == challenge.id);
			if (foundChallenge == null)
			{
				Log.Warning("Could not find challenge id " + challenge.id + " in copied challenges list");
				continue;
			}

			challenge.Visible = foundChallenge.Visible;
			challenge.recommended = foundChallenge.recommended;
			challenge.Locked = foundChallenge.Locked;
			challenge.secret = foundChallenge.secret;
			challenge.numTimesMet = foundChallenge.numTimesMet;
		}

		// When the old game's se flag is set, employee -2 is rewritten as a level 999 character
		// with all four attributes at 10 and the intro outfit and effect. A non-default outfit it
		// wore is first marked as no longer in use.
		if (oldGame.se)
		{
			MetaEmployee legend = MetaEmployeeManager.Instance.Get(-2);
			legend.attributes.dexterity = 10;
			legend.attributes.ingenuity = 10;
			legend.attributes.intelligence = 10;
			legend.attributes.patience = 10;
			legend.copiedFromId = -1;
			if (legend.outfitId != legend.defaultOutfitId)
			{
				MetaOutfitManager.Instance.Get (legend.outfitId).inUse = false;
				MetaOutfitManager.Instance.Dirty = true;
			}
			legend.defaultOutfitId = MetaOutfitManager.kCUOutfitId;
			legend.outfitId = legend.defaultOutfitId;
			legend.description = "The brewing legend was so impressed with your beer in the last Career that he decided he'd rather work for you than retire.";
			legend.effectId = MetaEffectManager.kCUEffectId;
			legend.level = 999;
			legend.pointsToSpend = 0;
			legend.pronoun = "he";
			legend.xp = 0;
			legend.Name = "Cyrus Uprum";
			MetaEmployeeManager.Instance.Dirty = true;
		}

		// A second save records the carry-over changes on top of the one in InitializeNewGameData.
		SaveManager.Instance.Save(true);
	}

	/// <summary>
	/// Maps 2 through 10 to Roman numerals, e.g. 4 gives "IV"; any other value, including 1 or 11,
	/// returns its decimal digits.
	/// </summary>
	private string GetNameSuffix (int playthru)
	{
		string nameSuffix = playthru.ToString ();
		if (playthru == 2)
		{
			nameSuffix = "II";
		}
		else if (playthru == 3)
		{
			nameSuffix = "III";
		}
		else if (playthru == 4)
		{
			nameSuffix = "IV";
		}
		else if (playthru == 5)
		{
			nameSuffix = "V";
		}
		else if (playthru == 6)
		{
			nameSuffix = "VI";
		}
		else if (playthru == 7)
		{
			nameSuffix = "VII";
		}
		else if (playthru == 8)
		{
			nameSuffix = "VIII";
		}
		else if (playthru == 9)
		{
			nameSuffix = "IX";
		}
		else if (playthru == 10)
		{
			nameSuffix = "X";
		}

		return nameSuffix;
	}
	#endregion
	
	private void SetUnlockedAndVisible (Meta item)
	{
		item.Locked = false;
		item.Visible = true;
	}

	void Update ()
	{
        #region update time timer
		// Game time accumulates whenever a user is loaded and the title screen is not current; the
		// second argument is true while the clock is stopped.
		if (User != null && UIManager.Instance.CurrentMenu != TitleScreenMenu.Instance)
		{
			User.AddGameTime (Time.deltaTime, !GameClockEnabled);
		}
        #endregion	
		
		if (onUpdate != null)
		{
			onUpdate ();
		}
		
		// The HUD refreshes only when a save slot is loaded, where -1 means none.
		if (SaveManager.Instance.LoadedPid != -1 && TopBarMenu.Instance.Visible)
		{
			TopBarMenu.Instance.UpdateStatusTimeAndMoney ();
			TopBarMenu.Instance.UpdateBrewingInfo ();
		}

		// Brewing, marketplace and event managers tick only while the clock runs, so stopping it
		// freezes them.
		if (GameClockEnabled)
		{
			BrewingManager.Instance.Update ();
			MarketplaceManager.Instance.Update ();
			EventManager.Instance.Update ();
		}

		Utils.Update ();

		// Escape goes back and F2 toggles the dropdown only when no modal is shown, the top bar is
		// visible and this session's tutorial is done.
		if (!UIManager.Instance.ModalShown && TopBarMenu.Instance.Visible && TutorialManager.Instance.SessionTutorialStep == ETutorialStep.DoneNewUserTutorial)
		{
			if (Input.GetKeyDown(KeyCode.Escape) && UIManager.Instance.CurrentMenu != NoMenu.Instance)
			{
				TopBarMenu.Instance.BackClicked (null);
			}

			if (Input.GetKeyDown(KeyCode.F2))
			{
				TopBarMenu.Instance.ToggleDropdown (null);
			}
		}

		if (UIManager.Instance.CurrentMenu == TitleScreenMenu.Instance && Input.GetKeyDown(KeyCode.Escape))
		{
			QuitAppModal.Instance.Show ();
		}

		// For the five listed device models the screen orientation is set opposite to the sensor's
		// landscape reading; other devices follow it directly.
		if (SystemInfo.deviceModel == "Amazon KFAPWA" || //Amazon Kindle Fire HD 7"
			SystemInfo.deviceModel == "Amazon KFAPWI" || //Amazon Kindle Fire HD 7"
		    SystemInfo.deviceModel == "Amazon KFTHWA" || //Amazon Kindle Fire HDX 8.9"
		    SystemInfo.deviceModel == "Amazon KFTHWI" || //Amazon Kindle Fire HDX 8.9"
		    SystemInfo.deviceModel == "Amazon KFSOWI")   //Amazon Kindle Fire HDX 7"
		{
			// flip the orientation when on kindle fire
			if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
				Screen.orientation = ScreenOrientation.LandscapeRight;
			else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
				Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		else if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
			Screen.orientation = ScreenOrientation.LandscapeRight;

		if (this.SaveAtEndOfFrame)
		{
			// On completion the one-shot callback is taken and cleared before it runs, so it fires
			// at most once per assignment.
			SaveManager.Instance.Save(false, (b) => {
				System.Action pCopy = this.onSaveOneShot;
				this.onSaveOneShot = null;
				if (pCopy != null) pCopy();
			});
		}
	}

	/// <summary>
	/// The old scene is hidden and its nodes vacated before the switch, so AlignToStation later
	/// places staff on the new scene's free nodes. An unlisted scene leaves CurrentScene null and
	/// hides all staff, though SceneType still records the value.
	/// </summary>
	public void ChangeScene(EScene scene)
	{
		if (this.CurrentScene != null)
		{
			this.CurrentScene.Hide();
			this.CurrentScene.VacateAllNodes();
		}

		switch(scene)
		{
			case EScene.Garage:
				this.CurrentScene = SceneBaseSingleton<GarageScene>.Instance;
				break;

			case EScene.Downtown:
				this.CurrentScene = SceneBaseSingleton<DowntownScene>.Instance;
				break;

			case EScene.Sleek:
				this.CurrentScene = SceneBaseSingleton<SlickScene>.Instance;
				break;

			case EScene.Intro:
				this.CurrentScene = SceneBaseSingleton<IntroScene>.Instance;
				break;

			default:
				this.CurrentScene = null;
				break;
		}

		this.SceneType = scene;

		if (this.CurrentScene != null)
		{
			this.CurrentScene.Show();
			// Progress is 0 when there is no current batch; otherwise it is the overall progress
			// of the batch being brewed.
			if (BrewingManager.Instance.currentBatch == null)
			{
				this.CurrentScene.SetProgress(0);
			}
			else
			{
				this.CurrentScene.SetProgress(BrewingManager.Instance.GetOverallProgress(BrewingManager.Instance.currentBatch));
			}

			foreach (CharacterBase cb in FizMain.staff)
			{
				cb.AlignToStation();
				cb.Visible = true;
			}
		}
		else
		{
			foreach (CharacterBase cb in FizMain.staff)
			{
				cb.Visible = false;
			}
		}
	}
}
