namespace MetaFiz
{
	/// <summary>
	/// MetaItemShopSet ids the code refers to (besides MetaItemShopSetManager's consts).
	/// </summary>
	public enum EMetaItemShopSetId
	{
		LowAmountOfShop = 1,
	}
}
