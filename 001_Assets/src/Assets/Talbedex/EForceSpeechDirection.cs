/// <summary>
/// Side a character's speech bubble opens to; None lets its position decide.
/// </summary>
public enum EForceSpeechDirection
{
	None,
	Left,
	Right
}
