/*
 * Asks whether a batch should be queued when it can't be brewed right now. Callers call Populate
 * with the batch and then Show. Show refuses and logs a warning when no batch is set, and it picks
 * its message by whether the holding area is occupied. Enqueue hands the batch to BrewingManager
 * with a callback. That callback goes back one menu and opens storage if the holding area is still
 * occupied. Hide saves the skip-prompt checkbox and clears the batch, so each Show needs a fresh
 * Populate.
 */
using MetaFiz;
using UnityEngine;


namespace Talbedex
{
	/// <summary>
	/// Modal
	/// </summary>
	public class EnqueueBatchModal : ModalBase
	{
		private GameObject _subPrefabGo;
		private UICheckbox _checkbox;

		private MetaBeerBatch _batchToEnqueue;

		////Start
		public EnqueueBatchModal() {}

		////Properties
		public static EnqueueBatchModal Instance						{ get { return Singleton<EnqueueBatchModal>.Instance; } }

		public override void Init()
		{
			base.Init();
			SetDimensions(800, 500);
			_title.text = "Enqueue Batch";

			AddButton("Enqueue", EnqueueClicked);
			AddButton("Cancel", delegate(GameObject GameObject)
				{
					Hide();
				}
			);

			_subPrefabGo = Utils.InstantiateGameObject("Prefabs/Modals/EnqueueBatchModalContents", PrefabGo.transform);
			_checkbox = _subPrefabGo.transform.Find("Checkbox").GetComponent<UICheckbox>();

			// The modal is kept across hides and starts inactive, so the singleton reuses the same
			// objects and the checkbox.
			DestroyOnHide = false;
			DisableGameClockOnShow = true;
			NGUITools.SetActive(PrefabGo, false);
		}

		public void Populate(MetaBeerBatch batch) { _batchToEnqueue = batch; }
		private void EnqueueClicked(GameObject go)
		{
			// Hide runs right after and nulls the batch; the reference has already been passed to
			// EnqueueBatch by then.
			BrewingManager.Instance.EnqueueBatch(_batchToEnqueue, OnEnqueued);
			Hide();
		}

		private void OnEnqueued()
		{
			UIManager.Instance.PreviousMenu();
			if (MetaBeerBatchManager.HoldingAreaBatch != null)
			{
				UIManager.Instance.ChangeMenu(StorageMenu.Instance);
			}
		}

		public override void Show(EAnimationStyle style = EAnimationStyle.Default)
		{
			if (_batchToEnqueue == null)
			{
				Log.Warning("Trying to Show EnqueueBatchModal but _batchToEnqueue is null.");
				return;
			}
			base.Show(style);

			if (MetaBeerBatchManager.HoldingAreaBatch != null)
				_message.text = "You can't brew until your most recent batch is either put into storage or put into a marketplace.  Move it out of the Holding Area from the Storage Menu.\n\nWould you like to enqueue this batch so that it brews as soon as the Holding Area batch is moved?";
			else
				_message.text = "You can only brew one batch at a time.\n\nWould you like to enqueue this batch so that it brews as soon as the current one is finished?";
		}

		public override void Hide(EAnimationStyle style = EAnimationStyle.Default)
		{
			base.Hide(style);
			// The option is written and a save requested only when the checkbox differs from the
			// stored value.
			if (OptionsManager.Instance.skipEnqueueBatchPrompt != _checkbox.isChecked)
			{
				OptionsManager.Instance.skipEnqueueBatchPrompt = _checkbox.isChecked;
				OptionsManager.Instance.Dirty = true;
				SaveManager.Instance.SaveWhenAppropriate();
			}
			Populate(null);
		}
	}
}
