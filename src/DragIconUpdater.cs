/*
 * During a drag, moves the icon each frame to the touch position plus its drag offset, moves the
 * glow to whichever drop zone is under the pointer, and ends the drag once the touch is no longer
 * active. StartDrag must supply a touch first; StopDrag also disables the component.
 */
using UnityEngine;

public class DragIconUpdater : MonoBehaviour
{
	public DragIconBase dragIcon;

	public VCTouchWrapper TouchWrapper { get; private set; }

	public void StartDrag(VCTouchWrapper tw)
	{
		TouchWrapper = tw;
	}

	public void StopDrag()
	{
		TouchWrapper = null;
		enabled = false;
	}

	void Update()
	{
		if (TouchWrapper == null)
			return;

		var p = UICamera.currentCamera.ScreenToWorldPoint(new Vector3(TouchWrapper.position.x + dragIcon.dragOffset.x, TouchWrapper.position.y + dragIcon.dragOffset.y, transform.position.z));
		transform.position = new Vector3(p.x, p.y, p.z);

		DragIconDropZoneBase zone = UICamera.hoveredObject != null ? UICamera.hoveredObject.GetComponent<DragIconDropZoneBase>() : null;
		// The old zone's glow is turned off before the new zone's is turned on, so at most one
		// zone glows.
		if (zone != dragIcon.ActiveDropZone)
		{
			if (dragIcon.ActiveDropZone != null)
				dragIcon.ActiveDropZone.GlowVisible = false;

			dragIcon.ActiveDropZone = zone;

			if (zone != null)
				zone.GlowVisible = true;
		}

		if (!TouchWrapper.Active)
			dragIcon.StopDrag();
	}
}
