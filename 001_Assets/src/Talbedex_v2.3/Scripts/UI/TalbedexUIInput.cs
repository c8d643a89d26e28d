using System;

/// <summary>
/// UIInput that tells its owner when it gains or loses the focus (onFocus), e.g. to clear and restore a default text.
/// </summary>
public class TalbedexUIInput : UIInput
{
	public Action<bool> onFocus;

	protected override void OnSelect(bool isSelected)
	{
		base.OnSelect(isSelected);
		if (onFocus != null)
		{
			onFocus(isSelected);
		}
	}
}
