using UnityEngine;
using System.Runtime.InteropServices;

public static class GoogleAnalytics 
{
	private static AndroidJavaClass _jc;
	private static AndroidJavaObject _jo;
	
	[DllImport ("__Internal")]
	private static extern void ga_ShowSystemAlert(string title, string description);
	[DllImport ("__Internal")]
	private static extern void ga_SendEvent(string category, string action, string label);
	[DllImport ("__Internal")]
	private static extern void ga_SendEventValue(string category, string action, string label, int val);
	[DllImport ("__Internal")]
	private static extern void ga_SendView(string screen);
	[DllImport ("__Internal")]
	private static extern long ga_GetFreeDiskSpaceKb();
	
	static AndroidJavaObject AJO { get {
		if (_jo == null)
		{
			_jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			_jo = _jc.GetStatic<AndroidJavaObject>("currentActivity");
		}
		return _jo;
	} }
	
#if UNITY_IPHONE
	public static void ShowSystemAlert( string title, string description ) {
		ga_ShowSystemAlert(title, description);
	}
#elif UNITY_ANDROID
	public static void ShowSystemAlert( string title, string description ) {
		AJO.Call("showMessage", description);
	}
#else
	public static void ShowSystemAlert(string title, string description)
	{
	}
#endif
	
#if UNITY_IPHONE
	public static void SendEvent(string category, string action, string label) {
		ga_SendEvent(category, action, label);
	}
#elif UNITY_ANDROID
	public static void SendEvent(string category, string action, string label) {
		AJO.Call("sendEvent", category, action, label);
	}
#else
	public static void SendEvent(string category, string action, string label)
	{
	}
#endif
	
#if UNITY_IPHONE
	public static void SendEventValue(string category, string action, string label, int val) {
		ga_SendEventValue(category, action, label, val);
	}
#elif UNITY_ANDROID
	public static void SendEventValue(string category, string action, string label, int val) {
		AJO.Call("sendEventValue", category, action, label, val);
	}
#else
	public static void SendEventValue(string category, string action, string label, int val)
	{
	}
#endif
	
#if UNITY_IPHONE
	public static void SendView(string screen) {
		ga_SendView(screen);
	}
#elif UNITY_ANDROID
	public static void SendView(string screen) {
		AJO.Call("sendView", screen);
	}
#else
	public static void SendView(string screen)
	{
	}
#endif
	
#if UNITY_IPHONE
	public static string GetInternalDataPath() {
		return "Nothing here";
	}
#elif UNITY_ANDROID
	public static string GetInternalDataPath() {
		return AJO.Call<string>("getInternalStoragePath");
	}
#else
	public static string GetInternalDataPath()
	{
		return "Nothing here";
	}
#endif
#if UNITY_IPHONE
	public static long GetFreeDiskSpaceKb() {
		return ga_GetFreeDiskSpaceKb();
	}
#elif UNITY_ANDROID
	public static long GetFreeDiskSpaceKb() {
		return AJO.Call<long>("getFreeDiskSpaceKb");
	}
#else
	public static long GetFreeDiskSpaceKb()
	{
		return 100;
	}
#endif
}	
