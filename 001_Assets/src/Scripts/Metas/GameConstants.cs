namespace MetaFiz
{
	public static class GameConstants
	{
		/// <summary>
		/// Slots in a recipe: the brew menu's 3x3 grid.
		/// </summary>
		public const int numAllowedIngredients = 9;
	}
}
