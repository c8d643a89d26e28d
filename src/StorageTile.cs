/*
 * Represents one storage slot tile. The batch it shows is looked up by slot number on every access
 * to Batch, and Update redraws the labels and visibility. A click opens a purchase, transfer or
 * batch detail modal depending on the slot's state. Clicks act only while StorageMenu is the
 * current menu, and transfers go through StorageMenu's holding tile.
 */
using System.Linq;
using UnityEngine;
using Talbedex;
using MetaFiz;

public class StorageTile {
    public GameObject go;
    UILabel _nameLabel;
    UILabel _dateLabel;
    UILabel _labelLabel;

    /// <summary>
    /// Starts at -1 until a slot number is assigned; Batch matches batches by this number.
    /// </summary>
    public int slot = -1;
    bool _purchasable;
    MetaReward _reward;

    public StorageTile( Transform parent ) {
        go = Utils.InstantiateGameObject( "Prefabs/Components/StorageTile", parent );
        _nameLabel = go.transform.Find( "Name" ).GetComponent<UILabel>();
        _dateLabel = go.transform.Find( "Date" ).GetComponent<UILabel>();
        _labelLabel = go.transform.Find( "Label" ).GetComponent<UILabel>();
        Box = go.transform.Find( "box" ).GetComponent<UISprite>();
        Bg = go.transform.Find( "bg" ).GetComponent<UISlicedSprite>();

        UIEventListener.Get( go ).onClick += new UIEventListener.VoidDelegate( OnClicked );

        // Update checks StorageMenu.Instance for null, so a tile can be built before the menu
        // exists.
        Update();
    }

    public UISprite Box {
        get; private set;
    }
    public UISlicedSprite Bg {
        get; private set;
    }

    public MetaBeerBatch Batch {
        get { return MetaBeerBatchManager.Instance.Data.FirstOrDefault( x => x.storageSlot == slot ); }
    }

    void OnClicked( GameObject g ) {
        if( UIManager.Instance.CurrentMenu != StorageMenu.Instance ) {
            Log.Warning( "StorageTile OnClicked called when StorageMenu not active menu.  Ignoring." );
            return;
        }

        // An empty slot offers a purchase if it is marked purchasable and the user's slot count is
        // within the maximum. Otherwise it offers a transfer if the holding tile has a batch, and
        // failing both the click does nothing.
        if( Batch == null ) {
            if( _purchasable && FizMain.User.storageSlots <= FizMain.User.maxStorageSlots ) {
                var mb = new ModalBase();

                mb.PrefabGo.name = "PurchaseStorageModal";
                mb.AddButton( "Buy " + _reward.GetSoftPriceString(), go => {
                    MetaRewardManager.Instance.GetReward( _reward, StorageMenu.Instance.PurchaseCompleted );
                    mb.Hide();
                } );
                mb.AddButton( "Cancel", go => mb.Hide() );

                mb.SetDimensions( 800, 500 );
                mb.SetText( "Purchase Storage Slot", "Purchase another storage slot?", true );

                // Either button hides the modal, and DestroyOnHide discards it at that point.
                mb.DestroyOnHide = true;
                mb.Show();
            } else if( StorageMenu.Instance.HoldingTile.Batch != null ) {
                // After more than 1800 seconds (30 minutes) of play, the transfer happens without
                // a confirmation modal.
                if( FizMain.User.timePlayedSeconds > 1800 ) {
                    // Auto confirm
                    Audio.Instance.PlaySfx( "box" );
                    StorageMenu.Instance.TransferHoldingBatch( this );
                } else {
                    var mb = new ModalBase();

                    mb.PrefabGo.name = "TransferBatchModal";
                    mb.AddButton( "Transfer", go => {
                        Audio.Instance.PlaySfx( "box" );
                        StorageMenu.Instance.TransferHoldingBatch( this );
                        mb.Hide();
                    } );
                    mb.AddButton( "Cancel", go => mb.Hide() );

                    mb.SetDimensions( 800, 300 );
                    mb.SetText( "Transfer Batch", "Transfer batch of " + StorageMenu.Instance.HoldingTile.Batch.GetRecipe().Name + " from Holding Area to this Storage Slot?", false );

                    mb.DestroyOnHide = true;
                    mb.Show();
                }
            }
        } else {
            BatchDetailModal.Instance.Populate( Batch );
            BatchDetailModal.Instance.Show();
        }
    }

    public void Populate( MetaBeerBatch batch ) {
        if( batch != null ) {
            // The tile does not keep the batch; assigning its slot number is what links them,
            // since Batch searches by storageSlot.
            batch.storageSlot = slot;
        }
        Update();
    }

    public void Update() {
        if( Batch == null ) {
            _nameLabel.text = "Vacant";

            // Date text reads '--' on the holding tile itself and 'Tap to Transfer' on other empty
            // tiles while the holding area has a batch; otherwise it reads 'Empty'.
            if( StorageMenu.Instance != null && StorageMenu.Instance.HoldingTile != null && StorageMenu.Instance.HoldingTile == this ) {
                _dateLabel.text = "--";
            } else if( StorageMenu.Instance != null && StorageMenu.Instance.HoldingTile != null && MetaBeerBatchManager.HoldingAreaBatch != null ) {
                _dateLabel.text = "Tap to Transfer";
            } else {
                _dateLabel.text = "Empty";
            }

            Box.alpha = 0.12f;
        } else {
            _nameLabel.text = Batch.Name + " - " + Batch.GetRecipe().Name;
            _dateLabel.text = Batch.units + " Units";

            Box.alpha = 1;
        }

        // Shown only when the slot is within the user's slot count and the storage menu is
        // visible.
        NGUITools.SetActive( go, ShouldBeVisibleForPlayer && StorageMenu.Instance != null && StorageMenu.Instance.Visible );
    }

    public void SetPurchasable( bool purchasable, MetaReward reward ) {
        _purchasable = purchasable;
        _reward = reward;

        // A false flag only stores the values and leaves the labels as Update set them.
        if( !purchasable ) {
            return;
        }
        // Update rewrites the name and date labels, so a later Update on an empty slot replaces
        // this text.
        _nameLabel.text = "Purchase";
        _dateLabel.text = _reward.GetPriceString();

        LabelText = "Add Slot";

        Box.alpha = 1;
    }

    public string LabelText {
        get { return _labelLabel.text; }
        set { _labelLabel.text = value; }
    }

    /// <summary>
    /// With storageSlots 3, slot 3 is shown and slot 4 is hidden.
    /// </summary>
    public bool ShouldBeVisibleForPlayer { get { return FizMain.User.storageSlots >= slot; } }
}
