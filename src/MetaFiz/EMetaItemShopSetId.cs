/*
 * Gives a name to one item shop set id that code refers to.
 */
namespace MetaFiz
{
	public enum EMetaItemShopSetId
	{
		LowAmountOfShop = 1,
	}
}
