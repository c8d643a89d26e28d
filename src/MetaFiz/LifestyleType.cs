/*
 * Names the lifestyles a player can have: none or TV.
 */
namespace MetaFiz
{
	public enum LifestyleType
	{
		None,
		Tv,
	}
}
