/*
 * Poolable object that reports whether it is free and can release itself.
 */
namespace Talbedex {
	public interface IPoolable {
		bool Available { get; }
		void Release();
	}
}
