namespace Talbedex
{
	/// <summary>
	/// An item that an InstancePool hands out again once it is released.
	/// </summary>
	public interface IPoolable
	{
		bool Available { get; }
		void Release();
	}
}
