namespace MetaFiz
{
	/// <summary>
	/// The player's lifestyle equipment in use (EWorkStation.Tv, shown at the scene's TV spot).
	/// </summary>
	public enum LifestyleType
	{
		None,
		Tv,
	}
}
