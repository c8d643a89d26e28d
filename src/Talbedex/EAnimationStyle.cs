/*
 * Animation style for showing and hiding menus; Default and ModeDefault are aliases of None.
 */
namespace Talbedex
{
	public enum EAnimationStyle
	{
		None,
		Left,
		Right,
		Default = None,
		ModeDefault = None,
	}
}
