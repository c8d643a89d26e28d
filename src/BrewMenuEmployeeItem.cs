/*
 * Employee slot in the brew menu that accepts dropped job icons and links one employee to one job
 * item. Pressing it selects the employee in BrewMenu and also reselects the job it holds.
 * AssignJobFromJobItem keeps both sides in step: it frees the previous job, shows the new job's
 * sprite and glow, records the employee on the job item, plays a cue whose pitch rises with the
 * number of assignments, moves the assign-job tutorial step forward and refreshes the Next button.
 */
using Talbedex;
using UnityEngine;
using MetaFiz;

public class BrewMenuEmployeeItem : BrewMenuJobAssignmentItem
{
	public static bool sfxEnabled = true;

	public BrewMenuEmployeeItem(Transform parent) : base(parent)
	{
		DropZone = _square.gameObject.AddComponent<JobDragIconDropZone>();

		// The highlight is enlarged and raised to cover the character, then made fully
		// transparent.
		_highlight.transform.localScale = new Vector3(100f, 160f, 1f);
		_highlight.transform.localPosition = new Vector3(0f, 100f, 0f);
		_highlight.color = NGUITools.ParseColor("fff668");
		_highlight.alpha = 0f;
		UIEventListener.Get(_highlight.gameObject).onPress += OnPressed;

		var c = _square.gameObject.GetComponent<BoxCollider>();
		// Makes the collider twice as tall as it is wide, so taps on the character area also
		// register.
		c.size = new Vector3(1f, 2f, 0f);
	}

	public MetaEmployee Employee { get; private set; }
	public JobDragIconDropZone DropZone { get; protected set; }
	public BrewMenuJobItem AssignedJobItem { get; private set; }

	protected override void OnPressed(GameObject go, bool pressed)
	{
		if(pressed)
		{
			BrewMenu.Instance.EmployeeItemClicked(this);
			if(AssignedJobItem != null)
			{
				BrewMenu.Instance.JobItemClicked(AssignedJobItem);
			}
		}
	}
	
	public void PopulateEmployee(int id)
	{
		Employee = MetaEmployeeManager.Instance.Get(id);
		ShowEmployeeSprite(Employee);
	}

	public void DragIconHoveringStateChange(bool isHovering)
	{
		if(isHovering)
		{
			PulseEnabled = true;
		}
		else
		{
			// When hovering ends, the glow is brought back for a slot that still holds a job.
			PulseEnabled = false;
			if(AssignedJobItem != null)
			{
				_glow.alpha = 1;
			}
		}
	}
	
	public void AssignJobFromJobItem(BrewMenuJobItem item)
	{
		// Clicks to empty job clear the current job
		if(item == null)
		{
			// A null item clears only the old job's employee link.
			if(AssignedJobItem != null)
			{
				AssignedJobItem.EmployeeDoingJob = null;
			}
			ShowSpriteForJob(EBatchState.Unknown);
			_glow.alpha = 0;
		}
		else
		{
			if(AssignedJobItem != null)
			{
				// A replaced job is shown as available again and loses its employee before the new
				// one is linked.
				AssignedJobItem.JobIsAvailable = true;
				AssignedJobItem.EmployeeDoingJob = null;
			}
			
			ShowSpriteForJob(item.JobType);
			_glow.alpha = 1;
		}
		AssignedJobItem = item;
		
		var didSetNewJob = item != null;
		if(didSetNewJob)
		{
			AssignedJobItem.EmployeeDoingJob = Employee;
			if ( sfxEnabled ) {
				// The count is read after AssignedJobItem is set. A count of 1 plays
				// notification_1 at pitch 0.75; a count of 3 plays notification_2 at 1.25 - 0.5 =
				// 0.75.
				int count = BrewMenu.Instance.NumEmployeeItemsAssigned;
				float pitch = .5f + count * .25f;
				if( count <= 2 ) {
					Audio.Instance.PlaySfx( "notification_1", pitch, 0f, false );
				} else {
					Audio.Instance.PlaySfx( "notification_2", pitch - .5f, 0f, false );
				}
			}
			if (TutorialManager.Instance.SessionTutorialStep == ETutorialStep.AssignJob)
			{
				TutorialManager.Instance.Advance();
			}
		}
		BrewMenu.Instance.UpdateNextButtonState();
	}

	public bool EmployeeIsAvailable
	{
		// Write-only: an unavailable employee is dimmed to 35% opacity.
		set { _characterSprite.Sprite.alpha = value ? 1f : 0.35f; }
	}
}
