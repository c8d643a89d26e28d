using UnityEngine;

public static class TestFlightSDK {

#if UNITY_IPHONE
	public static void OpenFeedbackView() {
	}
#elif UNITY_ANDROID
	public static void OpenFeedbackView() {}
#else
	public static void OpenFeedbackView() {}
#endif
	
	public static void PassCheckpoint(string checkpointName) {
	}
	
	public static void AddCustomEnvironmentInformation(string information, string forKey) {
	}
	
	public static void SubmitFeedback(string message) {
	}
}
