/*
 * Keeps the player's option settings in a protobuf-serialized record, exposes them through
 * pass-through properties, and implements the save interface for that record. The constructor
 * fills in defaults. Load replaces the whole record from a per-player file and then pushes the
 * volumes and the background setting to audio and menus, while Save writes the current record
 * back. The file name includes SaveManager's LoadedPid, so the file read or written follows
 * whichever pid is loaded at that moment.
 */
using UnityEngine;
using System;
using MetaFiz;
using ProtoBuf;
using ProtoBuf.Meta;
using System.IO;
namespace Talbedex {
	[System.Serializable]
	public class OptionsManager : ISaveable {
		public static OptionsManager Instance {
			get {
				return Singleton<OptionsManager>.Instance;
			}
		}
		private string FilePath {
			get {
				return Path.Combine(SerializationUtils.GetInternalStoragePath(), this.GetKeyName()) ;
			}
		}
		private DOOptionsProto _options;
		public bool analyticsEnabled {
			get {
				return _options.analyticsEnabled;
			}
			set {
				_options.analyticsEnabled = value;
			}
		}
		public bool backButtonGoesHome {
			get {
				return _options.backButtonGoesHome;
			}
			set {
				_options.backButtonGoesHome = value;
			}
		}

		public float musicVolume {
			get {
				return _options.musicVolume;
			}
			set {
				_options.musicVolume = value;
			}
		}
		public bool notificationsOnBottom {
			get {
				return _options.notificationsOnBottom;
			}
			set {
				_options.notificationsOnBottom = value;
			}
		}

		public bool quickModeEnabled {
			get {
				return _options.quickModeEnabled;
			}
			set {
				_options.quickModeEnabled = value;
			}
		}

		public float sfxVolume {
			get {
				return _options.sfxVolume;
			}
			set {
				_options.sfxVolume = value;
			}
		}
		public bool showExtraCraftInfo {
			get {
				return _options.showExtraCraftInfo;
			}
			set {
				_options.showExtraCraftInfo = value;
			}
		}
		public bool skipEnqueueBatchPrompt {
			get {
				return _options.skipEnqueueBatchPrompt;
			}
			set {
				_options.skipEnqueueBatchPrompt = value;
			}
		}
		public bool useScrollingBackground {
			get {
				return _options.useScrollingBackground;
			}
			set {
				_options.useScrollingBackground = value;
			}
		}
		/// <summary>
		/// These defaults hold until a file loads: music at 0.5 and effects at 0.8, with the
		/// scrolling background, bottom notifications and back-to-home on, and every other option
		/// off.
		/// </summary>
		public OptionsManager() {
			_options = new DOOptionsProto();
			_options.musicVolume = 0.5f;
			_options.sfxVolume = 0.8f;
			_options.analyticsEnabled = false;
			_options.useScrollingBackground = true;
			_options.notificationsOnBottom = true;
			_options.backButtonGoesHome = true;
			_options.showExtraCraftInfo = false;
			_options.quickModeEnabled = false;
			_options.skipEnqueueBatchPrompt = false;
		}

		#region ISaveable implementation

		public void Backup ()
		{
		}

		public bool Delete ()
		{
			// Returns true only if a file existed and was removed.
			if (File.Exists(FilePath)) {
				File.Delete(FilePath);
				return true;
			}
			return false;
		}

		public string GetKeyName ()
		{
			return SaveManager.Instance.LoadedPid + this.GetKeyNameWithoutLoadedPid();
		}

		public string GetKeyNameWithoutLoadedPid() {
			return "-options.bytes";
		}

		/// <summary>
		/// Only clears the flags; the settings record keeps its current values.
		/// </summary>
		public bool Unload ()
		{
			if (!this.Loaded) {
				return false;
			}
			this.Dirty = false;
			this.Loaded = false;
			return true;
			
		}

		public bool Save ()
		{
			// Serializes into memory first and then writes the bytes in one call; failures surface
			// as exceptions rather than as a false return.
			using (var sr = new MemoryStream()) {
				MetaHelper.PFSerializer.Serialize(sr, this._options);
					File.WriteAllBytes(FilePath, sr.ToArray());
			}
			return true;
		}

		public bool Load ()
		{
			return Load(this.FilePath);
		}


		public bool Load (string name)
		{
			// When no file exists, this counts as success and the defaults stay in place, but
			// Loaded stays false.
			if (!File.Exists(name)) {
				return true;
			}
			byte[] bArray = File.ReadAllBytes(name);
			if (bArray == null) {
				return false;
			}
			using (var ms = new MemoryStream(bArray)) {
				var options = MetaHelper.PFSerializer.Deserialize(ms, null, typeof(DOOptionsProto)) as DOOptionsProto;
				// A result that is not a DOOptionsProto keeps the old settings and returns false
				// before anything is applied.
				if (options != null) {
					this._options = options;
				}
				else {
					return false;
				}
			}
			// Volumes and the background mode are applied only after a successful read; with
			// scrolling turned off, the background menu shows only its scrim.
			Audio.Instance.UpdateVolume(this.sfxVolume, this.musicVolume);
			MenuBaseSingleton<ScrollingBackgroundMenu>.Instance.ScrimOnly = !this.useScrollingBackground;
			Loaded = true;
			return true;
		}

		public bool Dirty { get; set; }

		public bool Loaded { get; set; }
		#endregion

	}
}
