/*
 * Shows a prefab icon that follows a touch while something is dragged, leaving the per-frame work
 * to an attached DragIconUpdater; subclasses decide what a drop does. StartDrag shows and places
 * the icon, and StopDrag drops, hides it and forgets the drop zones.
 */
using UnityEngine;
using Talbedex;
using MetaFiz;

//Helper class
public abstract class DragIconBase
{
	public GameObject go;
	public Vector2 dragOffset = new Vector2(-40f, 40f);

	protected DragIconUpdater _updater;
	
	protected DragIconDropZoneBase _lastDropZone;
	
	/// <summary>
	/// Init is virtual and runs from this constructor, so overrides run before a subclass's
	/// constructor body.
	/// </summary>
	public DragIconBase(Transform parent)
	{
		Init(parent);
	}
	
	protected virtual string PrefabPath { get { return "Prefabs/Components/DragIcon"; } }
	
	protected virtual void Init(Transform parent)
	{
        go = Utils.InstantiateGameObject(PrefabPath, parent);
        go.transform.SetLocalPositionZ(-50f);
		_updater = go.AddComponent<DragIconUpdater>();
		_updater.dragIcon = this;
		
		StopDrag();
	}
	
	public DragIconDropZoneBase ActiveDropZone { get; set; }
	
	public bool Dragging { get; private set; }
	public object Data { get; private set; }
	public VCTouchWrapper TouchWrapper { get { return _updater.TouchWrapper; } }
	
	protected abstract void Drop();
	
	public virtual void StartDrag(object data, VCTouchWrapper tw, DragIconDropZoneBase lastDropZone)
	{
		if (Dragging) { return; }
		
		_lastDropZone = lastDropZone;
		
		Dragging = true;
		Data = data;
		
		NGUITools.SetActive(go, true);
		
		// Places the icon at the touch point plus dragOffset, converted through the UI camera
		// while keeping the icon's depth.
		var p = UICamera.currentCamera.ScreenToWorldPoint(new Vector3(tw.position.x + dragOffset.x, tw.position.y + dragOffset.y, go.transform.position.z));
		go.transform.position = new Vector3(p.x, p.y, p.z);
		
		_updater.StartDrag(tw);
		_updater.enabled = true;
	}
	
	public void StopDrag()
	{
		if (Dragging)
		{		
			// Drop runs before the drop zones are cleared, so it can still read them.
			Drop();
		}
		
		Dragging = false;
		_updater.StopDrag();
		
		NGUITools.SetActive(go, false);
		
		ActiveDropZone = null;
		_lastDropZone = null;
	}
}
