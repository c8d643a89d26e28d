namespace MetaFiz
{
	/// <summary>
	/// MetaEmployee ids the code refers to (MetaEmployeeManager.kMouseId and so on).
	/// </summary>
	public enum EEmployeeId
	{
		Mouse = 49,
	}
}
