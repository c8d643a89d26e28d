/*
 * Each frame refreshes the populated item and, while its batch is at market, shows a bar for
 * remaining units over total units. It turns itself off when the item or batch is missing, or
 * after one last refresh once the batch is done for good.
 */
using Talbedex;
using MetaFiz;
using UnityEngine;


/// <summary>
/// Keeps a batch list item updated while its batch is still active.
/// </summary>
public class BatchListItemUpdater : MonoBehaviour {
	BatchListItem _batchListItem;
	
	void Start () {
	}

	void Update () {
		if (_batchListItem == null) {
			enabled = false;
			return;
		}

		if (_batchListItem.Batch == null) {
			enabled = false;
			return;
		}

		// The component is disabled but the frame continues, so the finished state is still drawn
		// once.
		if (_batchListItem.Batch.IsDoneForever()) {
			enabled = false;
		}

		_batchListItem.Update();

		if (_batchListItem.Batch.state == EBatchState.AtMarket) {
			_batchListItem.ShowBar(true, (_batchListItem.Batch.unitsRemaining / _batchListItem.Batch.units));
		}
	}

	/// <summary>
	/// A null item does not enable the component; if it was already enabled, the next Update
	/// switches it off.
	/// </summary>
	public void Populate (BatchListItem item) {
		_batchListItem = item;
		if (item != null)
			enabled = true;
	}
}
