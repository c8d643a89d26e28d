/// <summary>
/// The animations of a character's outfit (CharacterSpriteAnimation).
/// </summary>
public enum EAnimationState
{
	Unknown,
	Idle,
	Walking,
	Working,
	Celebrate
}
