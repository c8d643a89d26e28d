/// <summary>
/// The brew menu's recipe list orders, in the order the sort button steps through them.
/// </summary>
public enum ERecipeListSort
{
	DateAsc,
	DateDesc,
	NameAsc,
	NameDesc,
	StyleAsc,
	StyleDesc,
}
