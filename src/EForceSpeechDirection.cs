/// <summary>
/// Names a forced speech direction: none, left or right.
/// </summary>
public enum EForceSpeechDirection {
	None,
	Left,
	Right
}
