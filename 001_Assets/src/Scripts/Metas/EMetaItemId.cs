namespace MetaFiz
{
	/// <summary>
	/// MetaItem ids the code refers to (Fiz's special ingredients); the other ids are consts in MetaItemManager.
	/// </summary>
	public enum EMetaItemId
	{
		Nachos = 58,
		MalVodka = 59,
		OldFashionedBitters = 60,
		MalNap = 61,
		MimosaMix = 62,
	}
}
