/*
 * Base for targets that a drag icon can be dropped on: each one shows a glow, gives out its data
 * and takes in dropped data.
 */
using UnityEngine;

public abstract class DragIconDropZoneBase : MonoBehaviour
{
	protected DragIconBase _dragIcon;

	public abstract bool GlowVisible { get; set; }

	public abstract object GetData();

	public abstract void OnDragIconDrop(object data);

	public virtual void SetDragIcon(DragIconBase dragIcon)
	{
		_dragIcon = dragIcon;
	}
}
