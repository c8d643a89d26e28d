namespace MetaFiz
{
	// in the order of MetaBeerBatch.workers
	public enum EBatchJob
	{
		/// <summary>
		/// Keep this order aligned with EBatchStage; both describe worker slots 0-3.
		/// </summary>
		Cleaner,
		MasherBoiler,
		Fermenter,
		Packager,
	}
}
