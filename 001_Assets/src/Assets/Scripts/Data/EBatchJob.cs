namespace MetaFiz
{
	/// <summary>
	/// The four brewing jobs, in the order of MetaBeerBatch.workers.
	/// </summary>
	public enum EBatchJob
	{
		Cleaner,
		MasherBoiler,
		Fermenter,
		Packager,
	}
}
