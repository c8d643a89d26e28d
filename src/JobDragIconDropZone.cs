/*
 * A drop zone over a brew-menu employee entry that accepts a job item. Hovering tints the entry
 * with the drag icon's highlight colour, and leaving restores the assigned job's colour.
 * SetJobEmployeeItem and SetDragIcon must both be called before the glow or a drop is used.
 */
using UnityEngine;

public class JobDragIconDropZone : DragIconDropZoneBase
{
	private BrewMenuEmployeeItem _employeeItem;
	private bool _glowVisible;

	public void SetJobEmployeeItem(BrewMenuEmployeeItem item)
	{
		_employeeItem = item;
	}

	public override bool GlowVisible
	{
		get { return _glowVisible; }
		set
		{
			_glowVisible = value;
			if (value)
				_employeeItem.SetGlowColor((_dragIcon as JobDragIcon).dropZoneHighlightColor);
			else if (_employeeItem.AssignedJobItem != null)
				_employeeItem.SetGlowColor(_employeeItem.AssignedJobItem.GlowColor);

			_employeeItem.DragIconHoveringStateChange(value);
		}
	}

	public override object GetData()
	{
		return _employeeItem.AssignedJobItem;
	}

	public override void OnDragIconDrop(object data)
	{
		var jobItem = data as BrewMenuJobItem;
		GlowVisible = false;
		// A null or non-job drop is still passed on to the entry; only a real job item sets a new
		// glow colour.
		_employeeItem.AssignJobFromJobItem(jobItem);
		if (jobItem != null)
			_employeeItem.SetGlowColor(jobItem.GlowColor);
	}
}
