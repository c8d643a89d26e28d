/*
 * Coordinates loading, saving, backing up and deleting games across a fixed list of ISaveable
 * managers. Initialize creates the storage directory and loads the players list. Load then loads
 * every game manager and, only if all of them succeed, runs the callbacks queued through
 * RegisterOnLoaded and records the game as the last one played. Saves take the dirty or all
 * saveables and write them at once or one per frame in a coroutine on FizMain. FizMain's
 * SaveAtEndOfFrame and SaveWhenAppropriateNeeded flags are the shared state through which deferred
 * saves are asked for and cleared.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MetaFiz;

namespace Talbedex {
	public class SaveManager {
		/// <summary>
		/// PlayerPrefs key under which the id of the last successfully loaded game survives
		/// restarts.
		/// </summary>
		private const string kLastPlayerIdKey = "LastPlayerId";

		private List<Action> _onLoaded = new List<Action>();

		public static SaveManager Instance {
			get {
				return Singleton<SaveManager>.Instance;
			}
		}

		/// <summary>
		/// -1 means no game is loaded; Save and Backup then touch only the players list.
		/// </summary>
		public int LoadedPid { get; private set; }
		public int LastPlayerId { get; private set; }
		public bool Loaded { get; private set; }
		public bool LoadFromBackup { get; set; }
		public bool SaveEnabled { get; set; }
		public bool SaveWithoutEnumeration { get; set; }

		private SaveManager() {
			LoadedPid = -1;
			LastPlayerId = -1;
			SaveEnabled = true;
		}

		// The players file lists every game; everything after it belongs to the loaded game.
		private IEnumerable<ISaveable> Saveables {
			get {
				yield return MetaPlayerManager.Instance;
				foreach (ISaveable saveable in GameSaveables) {
					yield return saveable;
				}
			}
		}

		/// <summary>
		/// Loaded and saved in this order, with OptionsManager last; the players list is not part
		/// of a game's load.
		/// </summary>
		private IEnumerable<ISaveable> GameSaveables {
			get {
				yield return MetaStyleManager.Instance;
				yield return MetaTasteProfileManager.Instance;
				yield return MetaFlavorManager.Instance;
				yield return MetaEffectManager.Instance;
				yield return MetaGossipManager.Instance;
				yield return MetaItemManager.Instance;
				yield return MetaRecipeManager.Instance;
				yield return MetaRewardManager.Instance;
				yield return MetaEquipmentManager.Instance;
				yield return MetaOutfitManager.Instance;
				yield return MetaEmployeeManager.Instance;
				yield return MetaItemShopSetManager.Instance;
				yield return MetaScrapSetManager.Instance;
				yield return MetaTipManager.Instance;
				yield return MetaChallengeManager.Instance;
				yield return MetaEventManager.Instance;
				yield return MetaBeerBatchManager.Instance;
				yield return MetaMarketplaceManager.Instance;
				yield return OptionsManager.Instance;
			}
		}

		#region load

		public bool Initialize() {
			Directory.CreateDirectory(SerializationUtils.GetInternalStoragePath());
			// A missing key gives -1, the same marker used for "no game".
			LastPlayerId = PlayerPrefs.HasKey(kLastPlayerIdKey) ? PlayerPrefs.GetInt(kLastPlayerIdKey) : -1;
			return MetaPlayerManager.Instance.Load();
		}

		/// <summary>
		/// Once a game is loaded the callback runs immediately; before that it waits in the queue
		/// for the next successful Load.
		/// </summary>
		public void RegisterOnLoaded(Action onLoaded) {
			if (Loaded) {
				onLoaded();
				return;
			}
			_onLoaded.Add(onLoaded);
		}

		public void Load(int pid, Action<bool> onDone) {
			// Set before loading, since the game managers load while LoadedPid already names the
			// game.
			LoadedPid = pid;

			bool success = true;
			// Every manager is tried even after a failure, so each broken file is logged and not
			// just the first.
			foreach (ISaveable saveable in GameSaveables) {
				if (!saveable.Load()) {
					Log.Error(string.Format("Failed to load {0}.", saveable.GetKeyName()));
					success = false;
				}
			}

			if (!success) {
				// On failure the queued callbacks are dropped without running, and Loaded,
				// LastPlayerId and PlayerPrefs stay unchanged.
				_onLoaded.Clear();
				if (onDone != null) {
					onDone(false);
				}
				return;
			}

			// Each callback is removed before it runs; Loaded is still false here, so a callback
			// that registers another adds it to the queue and this loop runs it too.
			while (_onLoaded.Count > 0) {
				Action onLoaded = _onLoaded[0];
				_onLoaded.RemoveAt(0);
				onLoaded();
			}

			Loaded = true;
			LastPlayerId = pid;
			PlayerPrefs.SetInt(kLastPlayerIdKey, pid);

			if (onDone != null) {
				onDone(true);
			}
		}

		public void Unload() {
			// Unlike Load, this also unloads the players list.
			foreach (ISaveable saveable in Saveables) {
				saveable.Unload();
			}
			LoadedPid = -1;
			Loaded = false;
		}

		#endregion

		#region save

		public void Save() {
			Save(true, null);
		}

		public void Save(bool all) {
			Save(all, null);
		}

		// all: every file of the loaded game, not only the changed ones.
		public void Save(bool all, Action<bool> onDone) {
			// The end-of-frame request is cleared even when saving is disabled, so a disabled save
			// does not keep retrying each frame.
			FizMain.Instance.SaveAtEndOfFrame = false;
			if (!SaveEnabled) {
				if (onDone != null) {
					onDone(false);
				}
				return;
			}
			FizMain.Instance.SaveWhenAppropriateNeeded = false;

			// With no game loaded only the players list is written.
			IEnumerable<ISaveable> saveables = LoadedPid == -1 ? new ISaveable[] { MetaPlayerManager.Instance } : Saveables;
			// Dirty is read now and the list is fixed, so a manager that turns dirty during an
			// enumerated save waits for the next save.
			List<ISaveable> toSave = saveables.Where(x => all || x.Dirty).ToList();

			if (SaveWithoutEnumeration) {
				bool success = true;
				foreach (ISaveable saveable in toSave) {
					success &= saveable.Save();
				}
				if (onDone != null) {
					onDone(success);
				}
			}
			else {
				// The pid is captured so the coroutine can tell whether the loaded game changed
				// while it was saving.
				int pid = LoadedPid;
				FizMain.Instance.CallCoroutine(() => SaveEnumerated(pid, toSave, onDone));
			}
		}

		// One file a frame, so that a save does not stall the game.
		private IEnumerator SaveEnumerated(int pid, List<ISaveable> toSave, Action<bool> onDone) {
			bool success = true;
			foreach (ISaveable saveable in toSave) {
				// If the game was unloaded or another one loaded mid-save, the remaining files are
				// skipped and the result is false.
				if (LoadedPid != pid) {
					success = false;
					break;
				}
				success &= saveable.Save();
				// Yielding after each file spreads the save over as many frames as there are
				// files.
				yield return null;
			}
			if (onDone != null) {
				onDone(success);
			}
		}

		public void SaveWhenAppropriate() {
			// Marks that a save is wanted and also asks for one at the end of this frame.
			FizMain.Instance.SaveWhenAppropriateNeeded = true;
			SaveAtEndOfFrame();
		}

		public void SaveAtEndOfFrame() {
			FizMain.Instance.SaveAtEndOfFrame = true;
		}

		public void SaveAtEndOfFrame(Action onSaved) {
			FizMain.Instance.SaveAtEndOfFrame = true;
			// The callback is added to FizMain's one-shot event, which the end-of-frame save
			// handling raises.
			FizMain.Instance.onSaveOneShot += onSaved;
		}

		public void Backup() {
			foreach (ISaveable saveable in LoadedPid == -1 ? new ISaveable[] { MetaPlayerManager.Instance } : Saveables) {
				saveable.Backup();
			}
		}

		#endregion

		public void Delete(int pid) {
			int loadedPid = LoadedPid;
			// The saveables run with LoadedPid set to the game being deleted, and the loaded
			// game's id is put back afterwards.
			LoadedPid = pid;
			foreach (ISaveable saveable in Saveables) {
				saveable.Delete();
			}
			LoadedPid = loadedPid;

			// The game's entry is then taken out of the players list, which is saved and backed up
			// straight away.
			MetaPlayer player = MetaPlayerManager.Instance.Get(pid);
			if (player != null) {
				MetaPlayerManager.Instance.Remove(player);
			}
			MetaPlayerManager.Instance.Save();
			MetaPlayerManager.Instance.Backup();
		}
	}
}
