/*
 * Generic base for a store of meta items of type T that merges a packaged base data file with an
 * encrypted per-player save on the device. Load registers the manager with MetaFactory, then
 * LoadFromFileAndDeviceMerged reads the device save and then the base through
 * GetDOMetaManagerFromProto. That method decrypts and deserializes a DOMetaManager. Base items
 * that are new get added, and matching items go to the overridable Patch when the base version is
 * newer. Save writes the list, version and next id back through SaveProtoToDevice, and Dirty marks
 * unsaved edits and raises Changed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Talbedex;
using ProtoBuf;

namespace MetaFiz {
    public abstract class MetaManager<T> : IEnumerator, ISaveable, IMetaManager, IEnumerable where T : Meta, new() {
        #region members

        public event ChangedEventHandler Changed;

        //Dependencies: none
        protected List<T> _data = new List<T>();

        /// <summary>
        /// The filename must contain a dot, because GetProtoFileName cuts it at the first '.', and
        /// Substring throws when there is none.
        /// </summary>
        public abstract string GetFilename();

        protected bool _problemLoadingFromDevice = false;

        protected static DOMetaManager<T> _dommFromFile;

        /// <summary>
        /// Static, so all managers with the same T share one instance, and SaveProtoToDevice reuses
        /// it for every save.
        /// </summary>
        protected static DOMetaManager<T> _dommFromDevice;

        private bool _logSaves;

        /// <summary>
        /// Backing field of Dirty; writing it directly skips the Changed event.
        /// </summary>
        protected bool _dirty;

        /// <summary>
        /// Cursor for the IEnumerator members, separate from the iterator that GetEnumerator
        /// returns.
        /// </summary>
        protected int _position = -1;

        #endregion members

        #region properties

        public int VersionNumber { get; private set; }

        /// <summary>
        /// After a load this is one more than the highest non-negative id; GetUniqueId hands it out
        /// and then increments it.
        /// </summary>
        public int NextUniqueId { get; private set; }

        /// <summary>
        /// Set during LoadFromFileAndDeviceMerged when any Patch returns true or when items flagged
        /// ShouldBeDeleted were dropped.
        /// </summary>
        public bool WasPatchedThisSession { get; private set; }

        public virtual bool UsesEncryption {
            get { return true; }
        }

        #endregion properties

        #region methods

        public void AssignFrom(DOMetaManager<T> DO) {
            // ToList copies the array, so later changes to DO.array do not reach this manager.
            _data = DO.array.ToList();
            VersionNumber = DO.versionNumber;
            NextUniqueId = DO.nextUniqueId;
        }

        /// <summary>
        /// Get the filename with the player id tag
        /// </summary>
        /// <returns>The filename with the userid (tag), this is needed for save manager</returns>
        public string GetKeyNameForPid(int pid) {
            // Example: pid 3 and Filename "items.xml" give "3:items.xml".
            return String.Format("{0}:{1}", pid, Filename);
        }

        /// <summary>
        /// Gets the proto filename from whom it is logged in under
        /// </summary>
        /// <returns>The filename for saving and loading the proto</returns>
        public virtual string GetProtoFileName(int pid) {
            // A pid of -1 or higher gives the bare name and lower pids get a prefix. For example,
            // "items.xml" gives "items.bytes" for pid 5 and "-7-items.bytes" for pid -7.
            if (pid >= -1)
                return string.Format("{0}.bytes", Filename.Substring(0, Filename.IndexOf('.')));
            else
                return String.Format("{0}-{1}.bytes", pid, Filename.Substring(0, Filename.IndexOf('.')));
        }

        /// <summary>
        /// Get the filename with the player id tag
        /// </summary>
        /// <returns>The filename with the userid (tag), this is needed for save manager</returns>
        public virtual string GetKeyName() {
            return String.Format("{0}:{1}", SaveManager.Instance.LoadedPid, Filename);
        }

        public bool Load(string filename) {
            return false;
        }

        public virtual void Backup() {
            // Copies the current player's save to a _bak.bytes file next to it and overwrites any
            // older backup. A missing or empty save is not copied, so an existing backup is kept
            // in that case.
            if (LoadsFromFileOnly())
                return;
            var path = System.IO.Path.Combine(SerializationUtils.GetInternalStoragePath(), GetProtoFileName(SaveManager.Instance.LoadedPid));
            var fi = new FileInfo(path);
            if (!fi.Exists || fi.Length <= 0)
                return;

            System.IO.File.Copy(path, path.Replace(".bytes", "_bak.bytes"), true);
        }

        public bool Load() {
            // Registering before loading makes the manager reachable through MetaFactory even when
            // loading fails.
            MetaFactory.Instance.Add(this);

            Loaded = LoadFromFileAndDeviceMerged();
            // PostLoad runs later through SaveManager's loaded callback, not here.
            SaveManager.Instance.RegisterOnLoaded(HandlePostLoad);
            return Loaded;
        }

        public virtual bool Unload() {
            if (!Loaded)
                return false;

            // Unsaved edits are written out before the list and counters are reset.
            if (Dirty)
                Save();

            _data.Clear();
            NextUniqueId = 0;
            VersionNumber = 0;
            Loaded = false;
            return true;
        }

        public virtual bool Delete() {
            // Returns true only when the main save existed, and the backup is removed in both
            // branches. File-only managers report success without touching the disk.
            if (LoadsFromFileOnly())
                return true;

            var path = System.IO.Path.Combine(SerializationUtils.GetInternalStoragePath(), GetProtoFileName(SaveManager.Instance.LoadedPid));
            if (System.IO.File.Exists(path)) {
                System.IO.File.Delete(path);
                path = path.Replace(".bytes", "_bak.bytes");
                if (System.IO.File.Exists(path)) {
                    System.IO.File.Delete(path);
                }
                return true;
            }
            else {
                path = path.Replace(".bytes", "_bak.bytes");
                if (System.IO.File.Exists(path)) {
                    System.IO.File.Delete(path);
                }
            }

            return false;
        }

        public void HandlePostLoad() {
            if (!PostLoad()) {
                Log.Error(String.Format("{0} PostLoad() failed.", ToString()));
            }
        }

        public DOMetaManager<T> GetDOMetaManagerFromProto(bool originalVersion) {
            return GetDOMetaManagerFromProto(originalVersion, SaveManager.Instance.LoadedPid);
        }

        public DOMetaManager<T> GetDOMetaManagerFromProto(bool originalVersion, int pid) {
            string path = string.Empty;
            if (originalVersion) {
                // The packaged base always uses the unprefixed name for pid -1 under the platform
                // prefix, so every player reads the same base file.
                path = System.IO.Path.Combine(SerializationUtils.GetPlatformSpecificPrefix(), GetProtoFileName(-1));
            }
            else {
                path = System.IO.Path.Combine(SerializationUtils.GetInternalStoragePath(), GetProtoFileName(pid));
            }

            return GetDOMetaManagerFromProto(originalVersion, path);
        }

        public DOMetaManager<T> GetDOMetaManagerFromProto(bool originalVersion, string path) {
            byte[] bytes;

            if (originalVersion) {
                // Packaged base data is read as a Unity TextAsset, and a missing asset returns
                // null without setting the problem flag.
                TextAsset handle = SerializationUtils.GetFileAsTextAsset(path);

                if (handle == null)
                    return null;

                bytes = handle.bytes;
            }
            else {
                //check for backup first here.
                if (SaveManager.Instance.LoadFromBackup) {
                    // When LoadFromBackup is set, the _bak.bytes copy is read instead of the main
                    // save.
                    path = path.Replace(".bytes", "_bak.bytes");
                }

                if (!System.IO.File.Exists(path)) {
                    // A missing main save with an existing backup is flagged as a problem so the
                    // caller can fall back. A save with no backup at all just returns null, which
                    // the merge treats as having no save.
                    if (!SaveManager.Instance.LoadFromBackup && System.IO.File.Exists(path.Replace(".bytes", "_bak.bytes"))) {
                        Log.Error(String.Format("Cannot find {0} but its backup exists!  Going to return false so we then load from backup.", path));
                        _problemLoadingFromDevice = true;
                    }
                    return null;
                }

                try {
                    bytes = System.IO.File.ReadAllBytes(path);
                }
                catch (Exception ex) {
                    if (ex.InnerException != null)
                        Log.Error(ex.ToString() + " " + ex.InnerException.ToString());
                    else
                        Log.Error(ex.ToString());

                    _problemLoadingFromDevice = true;
                    return null;
                }
            }

            if (bytes == null)
                return null;

            DOMetaManager<T> dom = null;

            try {
                // Bytes are decrypted before deserialization when UsesEncryption is true. A
                // decryption or format failure is logged, sets the problem flag and returns null.
                if (UsesEncryption) {
                    var s = new SimpleAES();
                    bytes = s.DecryptBytes(bytes);
                }
                System.IO.MemoryStream ms = new System.IO.MemoryStream(bytes);
                dom = MetaHelper.PFSerializer.Deserialize(ms, null, typeof(DOMetaManager<T>)) as DOMetaManager<T>;
            }
            catch (Exception ex) {
                if (ex.InnerException != null)
                    Log.Error(ex.ToString() + " " + ex.InnerException.ToString());
                else
                    Log.Error(ex.ToString());
                _problemLoadingFromDevice = true;
            }

            return dom;
        }

        /// <summary>
        /// Will load protos from both the file and device.
        /// </summary>
        /// <returns>true if successor false if an error occurred</returns>
        public bool LoadFromFileAndDeviceMerged() {
            DOMetaManager<T> fileDom = null;

            //try local version first for most up to date version.
            if (!LoadsFromFileOnly()) {
                // Reset before the device read so that only a failure from this read ends the load
                // early.
                _problemLoadingFromDevice = false;
                fileDom = GetDOMetaManagerFromProto(false);
                if (_problemLoadingFromDevice) {
                    return false; //this failed so go back and try to load from backup.
                }
                // A readable save whose array is null leaves _data as it was.
                if (fileDom != null && fileDom.array != null)
                    _data = fileDom.array.ToList(); //load it all in the first time.
            }

            //now try the base version.
            DOMetaManager<T> dom = null;
            if (!LoadsFromDeviceOnly()) {
                dom = GetDOMetaManagerFromProto(true);
            }

            WasPatchedThisSession = false;

            // With no save, the base list is taken whole. Otherwise a base item whose id is
            // missing from the save is added unless flagged ShouldBeDeleted, and an item found in
            // both keeps its saved copy.
            if (dom != null) {
                if (fileDom == null) {
                    _data = dom.array.ToList(); //this is the first time we are loading it (no save)
                }
                else {
                    //add if new
                    //check if the id matches
                    foreach (T item in dom.array) {
                        T potential = Get(item.id);
                        if (potential == null) {
                            if (!item.ShouldBeDeleted)
                                _data.Add(item);
                        } else {
                            // Example: a save at version 3 and a base at version 5 call
                            // Patch(saved item, 3, base item, 5). Equal versions, or a save newer
                            // than the base, leave saved items untouched.
                            if (dom.versionNumber > fileDom.versionNumber) {
                                if (Patch(potential, fileDom.versionNumber, item, dom.versionNumber)) {
                                    WasPatchedThisSession = true;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // With no base data, device-only managers still give each loaded item a
                // PatchDeviceOnlyMeta pass using the saved version.
                if (LoadsFromDeviceOnly())
                {
                    //devices don't actually have saves for some items, so patch them here.
                    foreach (T item in _data)
                    {
                        PatchDeviceOnlyMeta(item, fileDom.versionNumber);
                    }
                }
            }

            // Items flagged for deletion are removed whatever their source, and the removal counts
            // as a patch so the pruned list gets saved.
            if (_data.Any(x => x.ShouldBeDeleted)) {
                _data = _data.Where(x => !x.ShouldBeDeleted).ToList();
                WasPatchedThisSession = true;
            }

            // Example: with a save at 3 and a base at 5, VersionNumber becomes 5 if any Patch
            // returned true or anything was deleted, and stays 3 otherwise.
            if (dom != null && (WasPatchedThisSession || fileDom == null)) {
                VersionNumber = dom.versionNumber;
            }
            else if (fileDom != null) {
                VersionNumber = fileDom.versionNumber;
            }
            else {
                VersionNumber = 0;
            }

            if (WasPatchedThisSession) {
                int oldVersion = fileDom != null ? fileDom.versionNumber : 0;
                int newVersion = dom != null ? dom.versionNumber : VersionNumber;
                Debug.Log("-----------------------------------------------------------------------------------");
                Debug.Log(String.Format("    PATCHING Meta for {0} from version {1} to version {2}", GetProtoFileName(SaveManager.Instance.LoadedPid), oldVersion, newVersion));
                Debug.Log("-----------------------------------------------------------------------------------");
                Dirty = true; //save so we don't constantly patch each time game is loaded!
            }

            // Rebuilt as the highest id plus one, starting from 0 so negative player-created ids
            // never count: ids 0, 5 and -2 give 6.
            if (_data.Count > 0) {
                NextUniqueId = 0;
                foreach (T item in _data) {
                    if (item.id >= NextUniqueId) {
                        NextUniqueId = item.id + 1;
                    }
                }
            }
            else {
                NextUniqueId = 0;
            }

            Log.Info(String.Format("Meta for {0} loaded {1} items.", GetProtoFileName(SaveManager.Instance.LoadedPid), _data.Count));
            return true;
        }

        public bool Save() {
            // Dirty is cleared only after a successful device write, and file-only managers report
            // success without writing.
            if (_data == null)
                return false;
            if (LoadsFromFileOnly())
                return true;

            if (SaveToDevice()) {
                Dirty = false;
                return true;
            }
            return false;
        }

        public bool SaveToFile(string path) {
            return false;
        }

        protected virtual bool SaveToDevice() {
            try {
                SaveProtoToDevice();
                return true;
            }
            catch (Exception ex) {
                Log.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Subclasses can override this to save a different list from _data.
        /// </summary>
        protected virtual List<T> DataForSaving {
            get { return _data; }
        }

        protected void SaveProtoToDevice() {
            using (MemoryStream stream = new MemoryStream()) {
                //reuse a single instance to avoid garbage
                if (_dommFromDevice == null) {
                    _dommFromDevice = new DOMetaManager<T>();
                }

                // The shared object holds a reference to the list, not a copy, until the next save
                // replaces it.
                _dommFromDevice.array = DataForSaving;
                _dommFromDevice.versionNumber = VersionNumber;
                _dommFromDevice.nextUniqueId = NextUniqueId;
                MetaHelper.PFSerializer.Serialize(stream, _dommFromDevice);
                var bytes = stream.ToArray();

                if (UsesEncryption) {
                    SimpleAES _aes = new SimpleAES();
                    bytes = _aes.EncryptBytes(bytes);
                }

                // Overwrites the current player's save file. Exceptions reach SaveToDevice, which
                // logs them and returns false.
                File.WriteAllBytes(Path.Combine(SerializationUtils.GetInternalStoragePath(), GetProtoFileName(SaveManager.Instance.LoadedPid)), bytes);
            }
        }

        /// <summary>
        /// Called during the merge for items found in both save and base when the base is newer.
        /// itemToBeSaved is the object kept in _data, so changes must go into it, and returning
        /// true marks the load as patched and the manager as dirty.
        /// </summary>
        protected virtual bool Patch(T itemToBeSaved, int oldVersionNumber, T newData, int newVersionNumber) {
            return false;
        }

        /// <summary>
        /// Called for each loaded item only in device-only managers when no base data was read; the
        /// return value is ignored.
        /// </summary>
        protected virtual bool PatchDeviceOnlyMeta(T item, int oldVersion)
        {
            return false;
        }

        #endregion methods

        #region properties

        public System.Type MetaType {
            get { return typeof (T); }
        }

        public string MetaTypeName {
            get { return MetaType.Name; }
        }

        /// <summary>
        /// Removes every "Meta" from the runtime class name, so for example MetaStyleManager
        /// becomes StyleManager.
        /// </summary>
        public string TypeName {
            get {
                string name = GetType().UnderlyingSystemType.Name;
                name = name.Replace("Meta", String.Empty);
                return name.Trim();
            }
        }

        public int Count {
            get {
                if (!Valid)
                    return 0;

                return _data.Count;
            }
        }

        public List<T> Data {
            get { return _data; }
        }

        public IEnumerable<Meta> RawData {
            // ToArray gives a snapshot, so callers can go on iterating it while the list changes.
            get { return _data.ToArray(); }
        }

        public IEnumerable<T> VisibleData {
            // Lazy query: the filter runs during enumeration, against the list as it is at that
            // time.
            get { return _data.Where(x => VisibleFilter(x)); }
        }

        protected virtual bool VisibleFilter(T x)
        {
            return x.Visible;
        }

        public bool Valid {
            get { return (_data != null); }
        }

        public string Filename {
            get { return GetFilename(); }
        }

        public virtual bool LoadsFromDeviceOnly() {
            return false;
        }

        public virtual bool LoadsFromFileOnly() {
            return false;
        }

        public bool Dirty {
            get { return _dirty; }
            // Changed is raised on every set, even when the value is the same or is false after a
            // save.
            set {
                _dirty = value;
                if (Changed != null) {
                    Changed();
                }
            }
        }

        public bool Loaded { get; private set; }

        public virtual bool PostLoad() {
            return true;
        }

        #endregion properties

        #region constructors

        protected MetaManager() {
        }

        #endregion constructors

        #region methods

        public T Add(T item) {
            if (_data == null) {
                _data = new List<T>();
            }

            _data.Add(item);
            Dirty = true;
            return item;
        }

        public T Add() {
            var meta = new T();
            meta.id = GetUniqueId();
            return Add(meta);
        }

        /// <summary>
        /// Get the next unique id, make sure to save if you use this id.
        /// </summary>
        /// <returns>The next unique id for the meta</returns>
        public int GetUniqueId() {
            // Post-increment returns the current value, then advances it. The id is reserved only
            // in memory until the manager is saved.
            return NextUniqueId++;
        }

        public virtual void Remove(T item) {
            _data.Remove(item);
            Dirty = true;
        }

        public void Remove(Meta item) {
            Remove((T)item);
        }

        public Meta GetAt(int index) {
            // Returns null for an index past the end or when _data is null.
            if (!Valid || index >= _data.Count)
                return null;

            return _data[index];
        }

        public T Get(int id) {
            if (!Valid)
                return null;

            // Linear scan: with duplicate ids the first match wins, and null means no match.
            return _data.FirstOrDefault(x => x.id == id);
        }

        public Meta AddNewItem() {
            return Add();
        }

        /// <summary>
        /// Add a custom item to Meta Manager. BE AWARE - only use this for player created meta. the device data won't be saved!
        /// </summary>  
        public T AddNewPlayerItem() {
            // Add first draws a positive id from GetUniqueId, which is then replaced with the
            // first unused negative id counting down from -2. If -2 and -3 are taken, the item
            // gets -4, and negative ids stay out of the NextUniqueId rebuild.
            var meta = Add();
            //order before adding is important
            int newId = -2;
            while (_data.Any((x) => x.id == newId)) newId--;
            meta.id = newId;
            meta.PlayerCreated = true;
            return meta;
        }

        public Meta AddBase(Meta item) {
            return Add((T)item);
        }

        #endregion methods

        #region IEnumerator

        public IEnumerator GetEnumerator() {
            if (!Valid)
                yield break;

            // Count is read on each step, so items added during iteration are included.
            for (int i = 0; i < Count; i++) {
                yield return _data[i];
            }
        }

        public bool MoveNext() {
            // Advances the shared cursor; Current is valid only after MoveNext has returned true
            // and until Reset.
            _position++;
            return (_position < Count);
        }

        public void Reset() {
            _position = -1;
        }

        public object Current {
            get { return _data[_position]; }
        }

        #endregion IEnumerator
    }


}
