namespace MetaFiz
{
	// in the order of MetaBeerBatch.workers, as EBatchJob
	public enum EBatchStage
	{
		/// <summary>
		/// Cast to int to index workers, so CLEAN must stay 0 and PACKAGE 3.
		/// </summary>
		CLEAN,
		MASHBOIL,
		FERMENT,
		PACKAGE,
	}
}
