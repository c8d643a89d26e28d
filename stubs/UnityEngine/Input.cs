// Stand-in for UnityEngine.Input and KeyCode: keys the host presses for one frame, and the device orientation.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		F2 = 283
	}

	public enum DeviceOrientation
	{
		Unknown,
		LandscapeLeft,
		LandscapeRight
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		/// <summary>The host sets this to simulate turning the device.</summary>
		public static DeviceOrientation deviceOrientation = DeviceOrientation.Unknown;

		/// <summary>Host: the key reads as pressed (GetKeyDown) during the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			down.Add(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		internal static void EndFrame()
		{
			down.Clear();
		}
	}
}
