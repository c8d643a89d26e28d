/// <summary>
/// Lists the states a character's sprite animation can switch between.
/// </summary>
public enum EAnimationState {
	Unknown,
	Idle,
	Walking,
	Working,
	Celebrate
}
