namespace MetaFiz
{
	/// <summary>
	/// Constants are inlined at compile time; changing one needs referencing assemblies rebuilt.
	/// </summary>
	public static class GameConstants
	{
		// the brew menu's 3x3 grid
		public const int numAllowedIngredients = 9;
	}
}
