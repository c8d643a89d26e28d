/*
 * Thin wrappers that send info, warning and error messages to Unity's Debug log; Error takes any
 * object.
 */
using UnityEngine;

namespace Talbedex {
	public static class Log {
		public static void Info(string message) {
			Debug.Log(message);
		}

		public static void Warning(string message) {
			Debug.LogWarning(message);
		}

		public static void Error(object message) {
			Debug.LogError(message);
		}
	}
}
