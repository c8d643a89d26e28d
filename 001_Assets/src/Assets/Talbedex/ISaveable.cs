namespace Talbedex
{
	/// <summary>
	/// Something SaveManager loads, saves, backs up and deletes with each game.
	/// </summary>
	public interface ISaveable
	{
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
