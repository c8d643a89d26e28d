/*
 * UIInput that also reports gaining and losing selection through onFocus.
 */
using System;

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
