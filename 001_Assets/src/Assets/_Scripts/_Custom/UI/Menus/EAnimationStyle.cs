namespace Talbedex
{
	/// <summary>
	/// How a menu slides in or out (None: no animation).
	/// </summary>
	public enum EAnimationStyle
	{
		None,
		Left,
		Right,
		Default = None,
		ModeDefault = None,
	}
}
