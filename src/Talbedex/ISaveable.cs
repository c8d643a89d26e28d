/*
 * Contract for a persisted manager: load, save, unload, delete, backup, state flags.
 */
namespace Talbedex {
	public interface ISaveable {
		bool Load();
		bool Load(string name);
		bool Save();
		bool Unload();
		bool Delete();
		void Backup();
		string GetKeyName();
		bool Dirty { get; }
		bool Loaded { get; }
	}
}
