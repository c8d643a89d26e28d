/*
 * Lists the visible equipment in a scrollable table and rebuilds the rows from a reusable pool
 * each time the menu is shown. Init caches the scroll panel, table and centre label from the
 * prefab. Show tints the background, sets the title and calls PopulateList, while UpdateListItems
 * refreshes the existing rows without rebuilding them.
 */
using System.Linq;

using UnityEngine;
using Talbedex;
using MetaFiz;

public class EquipmentMenu : MenuBaseSingleton<EquipmentMenu> {
    UITable _table;
    UIDraggablePanel _dragPanel;
    UILabel _centerLabel;

    InstancePool<EquipmentListItem> _itemPool;

    public override string PrefabPath { get { return "EquipmentMenu"; } }

    public override void Init() {
        base.Init();

        _dragPanel = PrefabGo.transform.Find( "Scrollview" ).GetComponent<UIDraggablePanel>();
        _table = _dragPanel.transform.Find( "Table" ).GetComponent<UITable>();
        _centerLabel = PrefabGo.transform.Find( "CenterLabel" ).GetComponent<UILabel>();
        _centerLabel.text = string.Empty;

        _itemPool = new InstancePool<EquipmentListItem>();
    }

    /// <summary>
    /// The clip range's w is the clip height, which grows by half the difference on each side of
    /// its centre; shifting the table up by that same half keeps it against the top edge. For a
    /// difference of 100, the height grows by 100 and the table moves up 50.
    /// </summary>
    public override void AdjustForVariableHeight(float difference) {
        var cr = _dragPanel.Panel.clipRange;
        cr.w += difference;
        _dragPanel.Panel.clipRange = cr;

        var pos = _table.transform.localPosition;
        pos.y += difference * 0.5f;
        _table.transform.localPosition = pos;
    }

    public void ResetScrollviewPositions() {
        _dragPanel.SetDragAmountAlt( 0, 0, false );
    }

    public override void Show( EAnimationStyle style ) {
        base.Show( style );

        ScrollingBackgroundMenu.Instance.SetTint( "818B85" );
        TopBarMenu.Instance.TitleText = "Upgrade Equipment";

        PopulateList();
    }

    public override void Hide(EAnimationStyle style) {
        base.Hide( style );
    }

    public void PopulateList() {
        // Returns every row to the pool first, so rows from an earlier call are reused rather than
        // stacked.
        _itemPool.ReleaseAll();

        var equipment = MetaEquipmentManager.Instance.VisibleData.ToList();
        equipment.Sort( ( MetaEquipment x, MetaEquipment y ) => x.sortOrder.CompareTo( y.sortOrder ) );

        foreach( var item in equipment ) {
            var listItem = _itemPool.GetItem();
            listItem.Init( _table.transform, _table );
            listItem.Scrollview = _dragPanel;

            listItem.Populate( item );
            listItem.Update();
        }

        _table.Reposition();
        // The collider is added through Utils.CallLater after Reposition has laid out the rows, so
        // it is sized to the table's widgets; its centre is then moved to z = 1 with x and y kept.
        Utils.CallLater( () => {
            var c = NGUITools.AddWidgetCollider( _table.gameObject );
            c.center = new Vector3( c.center.x, c.center.y, 1 );
        } );
    }

    public void UpdateListItems() {
        _itemPool.ForEach( ( EquipmentListItem x ) => { x.Update(); } );
    }
}
