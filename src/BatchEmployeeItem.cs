/*
 * Turns the brew-menu employee slot into a click-only item for the batch detail modal. The
 * constructor removes the drop zone and the press handlers the base set up and sends clicks to
 * BatchDetailModal. ShowSpriteForJob also stores the job shown, so the modal can read it from
 * JobType.
 */
using Talbedex;
using MetaFiz;
using UnityEngine;

public class BatchDetailEmployeeItem : BrewMenuEmployeeItem
{
	public BatchDetailEmployeeItem(Transform parent) : base(parent)
	{
		// Clear out basebrewemployee item event handlers and drag drop junk because we don't need them
		UnityEngine.Object.Destroy(_square.gameObject.GetComponent<JobDragIconDropZone>());
		DropZone = null;
		UIEventListener.Get(_square.gameObject).onPress -= OnPressed;
		UIEventListener.Get(_highlight.gameObject).onPress -= OnPressed;
		UIEventListener.Get(_square.gameObject).onClick += OnClicked;
		UIEventListener.Get(_highlight.gameObject).onClick += OnClicked;
	}

	public EBatchState JobType { get; private set; }
	
	protected void OnClicked(GameObject go) {
		BatchDetailModal.Instance.EmployeeItemClicked(this);
	}
	
	public override void ShowSpriteForJob(EBatchState job) {
		base.ShowSpriteForJob(job);
		// Stored after the base call, so JobType always matches the last sprite shown.
		JobType = job;
	}

}
