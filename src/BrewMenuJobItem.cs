/*
 * Job slot in the brew menu that shows one job's sprite. It removes the highlight the base created
 * and sends presses to BrewMenu. EmployeeDoingJob and JobIsAvailable are set by employee slots
 * during assignment.
 */
using Talbedex;
using UnityEngine;
using MetaFiz;

public class BrewMenuJobItem : BrewMenuJobAssignmentItem
{
	public BrewMenuJobItem(Transform parent) : base(parent)
	{
		UnityEngine.Object.Destroy(_highlight);
		_highlight = null;
	}

	public EBatchState JobType { get; private set; }
	public MetaEmployee EmployeeDoingJob { get; set; }

	protected override void OnPressed(GameObject go, bool pressed)
	{
		if(pressed)
		{
			BrewMenu.Instance.JobItemClicked(this);
		}
	}

	public void PopulateJob(EBatchState job)
	{
		JobType = job;
		ShowSpriteForJob(job);
	}

	public bool JobIsAvailable
	{
		set { _sprite.alpha = value ? 1f : 0.35f; }
	}
}
