/*
 * Gives names to specific item ids that code refers to.
 */
namespace MetaFiz
{
	public enum EMetaItemId
	{
		Nachos = 58,
		MalVodka = 59,
		OldFashionedBitters = 60,
		MalNap = 61,
		MimosaMix = 62,
	}
}
