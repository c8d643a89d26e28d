namespace Talbedex
{
	/// <summary>
	/// Menu base singleton.
	/// </summary>
	public abstract class MenuBaseSingleton <T> : MenuBase where T : MenuBaseSingleton<T>
	{
		/// <summary>
		/// Gets the instance.
		/// </summary>        
		public static T Instance { get { return Singleton<T>.Instance; } }
		
		/// <summary>
		/// Non-public because Singleton&lt;T&gt; creates the one instance by reflection.
		/// </summary>
		protected MenuBaseSingleton() {}
	}
}
