/*
 * Runs the storage screen: a holding tile, a purchase tile and one numbered tile per storage slot,
 * all children of one grid. The numbered tiles are only built once save data has loaded, so _slots
 * stays null until then and Refresh checks for that. Purchases go through PurchaseCompleted, which
 * reprices the purchase tile, adds a tile and hides the purchase tile once storageSlots reaches
 * maxStorageSlots. TransferHoldingBatch and RepopulateSlot move batches between tiles and keep the
 * batch manager's state and saves in step.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MetaFiz;
using Talbedex;

/// @ingroup Talbedex
public class StorageMenu : MenuBaseSingleton<StorageMenu> {

	public const int kBaseStorageCost = 1000;
	public const int kBaseStorageHardCost = 1;
	
	public override string PrefabPath { get { return "StorageMenu"; } }
	
	public StorageTile HoldingTile { get; private set; }
	public StorageTile PurchaseTile { get; private set; }
	List<StorageTile> _slots;
	
	UIGrid _grid;

	/// <summary>
	/// Both prices double once for each slot the user already owns beyond the first; storageSlots =
	/// 3 gives a soft price of 4000 and a hard price of 4. The hard price appears only in the
	/// reward Name.
	/// </summary>
	private MetaReward MakeReward() {
		int softPrice = kBaseStorageCost;
		int hardPrice = kBaseStorageHardCost;
		for (int i = 1; i < FizMain.User.storageSlots; i++) {
			softPrice *= 2;
			hardPrice *= 2;
		}
		return new MetaReward() { id = -4,
			Name = string.Format ("Storage {0}, {1}", softPrice, hardPrice),
			storageAdded = 1, softPrice = softPrice };
	}

	public override void Init() {
		base.Init();
		_grid = PrefabGo.transform.Find("Grid").GetComponent<UIGrid>();
		HoldingTile = new StorageTile(_grid.transform);
		HoldingTile.slot = MetaBeerBatch.kStorageSlotHolding;
		HoldingTile.go.name = "HoldingTile";
		HoldingTile.LabelText = "Holding Area";
		HoldingTile.Bg.color = NGUITools.ParseColor("f5d159",0);
		
		PurchaseTile = new StorageTile(_grid.transform);
		PurchaseTile.go.name = "z_PurchaseTile";
		PurchaseTile.slot = 99999;
		// The tile count comes from the loaded user record, so the tiles are created in this
		// callback. AddSlot numbers each tile from the list's current size, which gives Slot 1 to
		// Slot maxStorageSlots.
		SaveManager.Instance.RegisterOnLoaded(()=>{
			_slots = new List<StorageTile>();
			for (int i=0;i<FizMain.User.maxStorageSlots;i++) {
				_slots.Add (AddSlot());
			}
		});
	
		_grid.repositionNow = true;
	}
	
	private StorageTile AddSlot() {
		// Slot numbers are 1-based and depend on _slots already holding every earlier tile.
		int newSlot = _slots.Count + 1;
		StorageTile newTile = new StorageTile(_grid.transform);
		newTile.go.name = string.Format("StorageTile{0}", newSlot);
		newTile.LabelText = string.Format("Slot {0}", newSlot);
		newTile.slot = newSlot;
		newTile.Update();
		_grid.repositionNow = true;
		return newTile;
	}

	public void PurchaseCompleted() {
		Audio.Instance.PlaySfx("box", 1, 0.2f, false);
		// The purchase tile is repriced from the updated storageSlots before the new tile is
		// added, so the next purchase shows the doubled price.
		if (FizMain.User.storageSlots <= FizMain.User.maxStorageSlots) {
			PurchaseTile.SetPurchasable(true, MakeReward());
			_slots.Add(AddSlot());
		}
		if (FizMain.User.storageSlots == FizMain.User.maxStorageSlots) {
			NGUITools.SetActive(PurchaseTile.go, false);
		}
		Refresh();
	}

	/// <summary>
	/// Does nothing when the holding area is empty. Otherwise the batch goes into the given tile,
	/// the holding tile is cleared and the state is set to InStorage before the brew queue is
	/// processed. The change is then marked dirty and queued for saving.
	/// </summary>
	public void TransferHoldingBatch(StorageTile slot) {
		MetaBeerBatch newBatch = MetaBeerBatchManager.HoldingAreaBatch;
		if (newBatch == null) {
			return;
		}
		slot.Populate(newBatch);
		HoldingTile.Populate(null);
		newBatch.state = EBatchState.InStorage;
		BrewingManager.Instance.ProcessBrewQueue();
		MetaBeerBatchManager.Instance.Dirty = true;
		SaveManager.Instance.SaveWhenAppropriate();
	}
	
	public void RepopulateSlot(MetaBeerBatch oldBatch, MetaBeerBatch newBatch) {
		if (oldBatch == null || newBatch == null) {
			if (oldBatch == null) 
				Log.Error("oldBatch is null");
			if (newBatch == null )
				Log.Error("newBatch is null");
			return;
		}
		
		StorageTile slot = null;
		// The holding tile is checked first, then the storage tiles, matching on batch id rather
		// than object identity.
		if (HoldingTile.Batch != null && HoldingTile.Batch.id == oldBatch.id) {
			slot = HoldingTile;
		} else {
			slot = _slots.FirstOrDefault(x=>x.Batch != null && x.Batch.id == oldBatch.id);
		}
		
		if (slot != null) {
			slot.Populate(newBatch);
		} else {
			Log.Error("Cannot find storage slot containing batch " + oldBatch.Name);
			
			// When no tile holds the old batch, a text report listing the holding tile, every
			// slot's batch and every batch's state is built and submitted as feedback.
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("Storage Report:\n\nStorage Slots: {0}\n\nHolding Tile: ", FizMain.User.storageSlots);
			if (HoldingTile.Batch == null)
				sb.Append ("null\n");
			else
				sb.AppendFormat ("{0}\n", HoldingTile.Batch.Name);
			foreach (StorageTile st in _slots) {
				if (st.Batch == null)
					sb.Append ("slot: null\n");
				else
					sb.AppendFormat ("slot: {0}\n", st.Batch.Name);
			}
			sb.Append("Batches:\n\n");
			foreach (MetaBeerBatch bat in MetaBeerBatchManager.Instance.Data) {
				sb.AppendFormat("{0}: {1}\n", bat.Name,bat.state);
			}
			
			TestFlightSDK.SubmitFeedback(sb.ToString());
		}
	}

	public override void Show(EAnimationStyle style) {
		base.Show (style);
		ScrollingBackgroundMenu.Instance.SetTint ("f6a054");
		TopBarMenu.Instance.TitleText = "Storage";
		MetaFiz.MetaTipManager.Instance.ShowTip("storage");
		Refresh();
	}

	public void Refresh() {
		// Does nothing while hidden; Show calls this after making the menu visible.
		if (!Visible)
			return;
		
		if (SaveManager.Instance.Loaded) {
			HoldingTile.Populate(MetaBeerBatchManager.HoldingAreaBatch);
			PurchaseTile.SetPurchasable(true, MakeReward());
		}

		if (_slots != null) {
			foreach(StorageTile tile in _slots) {
				tile.Update();
			}
		}
	
		if (FizMain.User.storageSlots == FizMain.User.maxStorageSlots) {
			NGUITools.SetActive(PurchaseTile.go,false);
		}
		// Lays out the grid right away, unlike setting repositionNow, which only flags it for a
		// later layout pass.
		_grid.Reposition();
	}

	public override void Hide(EAnimationStyle style) {
		base.Hide (style);
	}
}
