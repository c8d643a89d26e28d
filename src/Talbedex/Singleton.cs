using System;

namespace Talbedex
{
	public static class Singleton<T> where T : class
	{
		/// <summary>
		/// Creates the instance. Non-public constructors are allowed
		/// because the singleton constructors are private or protected.
		/// </summary>
		static Singleton () 
		{ 
			// This runs once per T, on first access. If the constructor throws, Instance is
			// unusable for that T.
			Singleton<T>.Instance = (T)Activator.CreateInstance(typeof(T), true);
		}

		/// <summary>
		/// Gets the instance.
		/// </summary>
		public static T Instance { get; private set; }	
	}
}
