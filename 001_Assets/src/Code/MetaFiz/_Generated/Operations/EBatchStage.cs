namespace MetaFiz
{
	/// <summary>
	/// The four brewing stages, in the order of MetaBeerBatch.workers (the same order as EBatchJob).
	/// </summary>
	public enum EBatchStage
	{
		CLEAN,
		MASHBOIL,
		FERMENT,
		PACKAGE,
	}
}
