/*
 * Drag icon that moves a job between the job list and employees. While a job is held it is marked
 * unavailable. On drop the job goes to the active zone. With no zone, the job is made available
 * again and, during the assign-job tutorial step, the cleaning job is spotlighted again.
 */
using UnityEngine;
using MetaFiz;
using Talbedex;

public class JobDragIcon : DragIconBase
{
	protected BrewMenuJobItem _jobItemBeingDragged;
	public Color dropZoneHighlightColor;
	protected UILabel _label;
	protected UISprite _sprite;
	protected UISprite _background;
	
	public JobDragIcon(Transform parent) : base(parent)
	{
	
	}
	
	protected override void Init(Transform parent)
	{
		base.Init(parent);
		_label = go.transform.Find("label").GetComponent<UILabel>();
		_sprite = go.transform.Find("sprite").GetComponent<UISprite>();
		_background = go.transform.Find("background").GetComponent<UISprite>();
		// Only the UILabel component is destroyed, not its GameObject, so the icon shows just
		// sprite and background; _label afterwards refers to a destroyed component.
		GameObject.Destroy(_label);
		dragOffset = new Vector2(40f, 40f);
	}
	
	public void ShowSpriteForJob(EBatchState job)
	{
		_sprite.enabled = true;
		_sprite.alpha = 1;
		
		if (job == EBatchState.Cleaning)
		{
			_sprite.spriteName = "jobs_cleaning";
		}
		else if (job == EBatchState.Fermenting)
		{
			_sprite.spriteName = "jobs_fermenting";
		}
		else if (job == EBatchState.MashingBoiling)
		{
			_sprite.spriteName = "jobs_mashingboiling";
		}
		else if (job == EBatchState.Packaging)
		{
			_sprite.spriteName = "jobs_packaging";
		}
		else
		{
			// Any other batch state hides the sprite instead of showing a job picture.
			_sprite.enabled = false;
		}
		
		_sprite.ScaleAbsolute(1);
	}
	
	public override void StartDrag(object data, VCTouchWrapper tw, DragIconDropZoneBase lastDropZone)
	{
		// Dragging from an employee takes the job off that employee before the drag starts. A drop
		// outside every zone leaves the employee unassigned, with the job back in the pool.
		var e = data as BrewMenuEmployeeItem;
		
		if(e != null)
		{
			_jobItemBeingDragged = e.AssignedJobItem;
			e.AssignJobFromJobItem(null);
		}
		else
		{
			_jobItemBeingDragged = data as BrewMenuJobItem;
		}
		// Requires data to be an employee item that has a job, or a job item itself; otherwise
		// _jobItemBeingDragged is null here.
		_jobItemBeingDragged.JobIsAvailable = false;
		
		
		base.StartDrag(data, tw, lastDropZone);
	}
	
	protected override void Drop()
	{
		if(ActiveDropZone != null)
		{
			ActiveDropZone.OnDragIconDrop(_jobItemBeingDragged);
		}
		else
		{
			_jobItemBeingDragged.JobIsAvailable = true;
			if (TutorialManager.Instance.SessionTutorialStep == ETutorialStep.AssignJob )
			{
				Spotlight.Instance.Highlight(MenuBaseSingleton<BrewMenu>.Instance.CleaningJobItem.PrefabGo, true, false);
			}
		}
	}
}
