using UnityEngine;

/// <summary>
/// A place a drag icon can be dropped on; it glows while the icon hovers over it.
/// </summary>
public abstract class DragIconDropZoneBase : MonoBehaviour
{
	protected DragIconBase _dragIcon;

	public abstract bool GlowVisible { get; set; }

	/// <summary>
	/// What the zone holds now.
	/// </summary>
	public abstract object GetData();

	public abstract void OnDragIconDrop(object data);

	public virtual void SetDragIcon(DragIconBase dragIcon)
	{
		_dragIcon = dragIcon;
	}
}
