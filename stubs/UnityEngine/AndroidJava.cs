// Stand-in for UnityEngine.AndroidJavaObject/AndroidJavaClass: compile only (used on UNITY_ANDROID branches; there is no Java VM here).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
			throw new PlatformNotSupportedException("AndroidJavaClass " + className + ": no Java VM on this platform");
		}

		public T GetStatic<T>(string fieldName)
		{
			throw new PlatformNotSupportedException("AndroidJavaClass." + fieldName + ": no Java VM on this platform");
		}
	}
}
