using UnityEngine;

namespace Talbedex
{
	/// <summary>
	/// Game log, written through the engine's console.
	/// </summary>
	public static class Log
	{
		public static void Info(string message)
		{
			Debug.Log(message);
		}

		public static void Warning(string message)
		{
			Debug.LogWarning(message);
		}

		public static void Error(object message)
		{
			Debug.LogError(message);
		}
	}
}
