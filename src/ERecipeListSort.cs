// in the order the sort button steps through them
public enum ERecipeListSort
{
	/// <summary>
	/// Each ascending value is directly followed by its descending one.
	/// </summary>
	DateAsc,
	DateDesc,
	NameAsc,
	NameDesc,
	StyleAsc,
	StyleDesc,
}
