/*
 * Lists events in a scrollable table built from a reusable row pool, using the equipment menu's
 * prefab and renaming the instance. Show tints the background, sets the title and calls
 * PopulateList. PopulateList orders events into three groups, sets the empty-state message and
 * adds rows for the events allowed to show. UpdateListItems refreshes the existing rows in place.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using Talbedex;
using MetaFiz;

public class EventsMenu : MenuBaseSingleton<EventsMenu> {
    UITable _table;
    UIDraggablePanel _dragPanel;
    UILabel _centerLabel;

    InstancePool<EventListItem> _itemPool;

    public override string PrefabPath { get { return "EquipmentMenu"; } }

    public override void Init() {
        base.Init();

        _dragPanel = PrefabGo.transform.Find( "Scrollview" ).GetComponent<UIDraggablePanel>();
        _table = _dragPanel.transform.Find( "Table" ).GetComponent<UITable>();
        _centerLabel = PrefabGo.transform.Find( "CenterLabel" ).GetComponent<UILabel>();

        _itemPool = new InstancePool<EventListItem>();

        PrefabGo.name = "EventsMenu";
    }

    public void ResetScrollviewPositions() {
        _dragPanel.SetDragAmountAlt( 0, 0, false );
    }

    public override void AdjustForVariableHeight(float difference) {
        var cr = _dragPanel.Panel.clipRange;
        cr.w += difference;
        _dragPanel.Panel.clipRange = cr;

        var pos = _table.transform.localPosition;
        pos.y += difference * 0.5f;
        _table.transform.localPosition = pos;
    }

    public override void Show( EAnimationStyle style ) {
        base.Show( style );

        ScrollingBackgroundMenu.Instance.SetTint( "77daee" );
        TopBarMenu.Instance.TitleText = "Events";

        PopulateList();
    }

    public override void Hide(EAnimationStyle style) {
        base.Hide( style );
    }

    public void PopulateList() {
        _itemPool.ReleaseAll();

        var events = MetaEventManager.Instance.VisibleData.Where( x => x.isOpen && !x.WinsMaxed() && !x.EntriesMaxed() ).ToList();

        var currentMonth = FizMain.User.GetCurrentYearMonths();
        // The same currentMonth is subtracted on both sides, so the order follows closeMonth: with
        // currentMonth 10, closeMonth 12 gives 2 and closeMonth 14 gives 4, so 12 comes first.
        events.Sort( ( MetaEvent x, MetaEvent y ) => ( x.closeMonth - currentMonth ).CompareTo( y.closeMonth - currentMonth ) );

        // Events that are not open and not maxed go after every open one, in the same close-month
        // order.
        var eventsToSortLast = MetaEventManager.Instance.VisibleData.Where( x => !x.isOpen && !x.WinsMaxed() && !x.EntriesMaxed() ).ToList();
        eventsToSortLast.Sort( ( MetaEvent x, MetaEvent y ) => ( x.closeMonth - currentMonth ).CompareTo( y.closeMonth - currentMonth ) );

        events.AddRange( eventsToSortLast );

        // Events whose wins or entries are maxed, open or not, go last, ordered by
        // GetLastEntryMonths ascending.
        eventsToSortLast = MetaEventManager.Instance.VisibleData.Where( x => x.WinsMaxed() || x.EntriesMaxed() ).ToList();
        eventsToSortLast.Sort( ( MetaEvent x, MetaEvent y ) => x.GetLastEntryMonths().CompareTo( y.GetLastEntryMonths() ) );
        events.AddRange( eventsToSortLast );

        // The message is chosen from the full ordered list, before the visibility checks below
        // skip any event.
        _centerLabel.text = events.Any() ? string.Empty : "No available or upcoming events at this time.";

        foreach( var item in events ) {
            // A closed event that has never opened shows only if visibleBeforeOpen is set; one
            // that has opened before and is now closed shows only if visibleAfterClose is set.
            if( !item.visibleBeforeOpen && !item.isOpen && item.numTimesOpened == 0 ) {
                continue;
            }
            if( !item.visibleAfterClose && !item.isOpen && item.numTimesOpened > 0 ) {
                continue;
            }

            var listItem = _itemPool.GetItem();
            listItem.Init( _table.transform, _table );
            listItem.Scrollview = _dragPanel;

            listItem.Populate( item );
            listItem.Update();
        }

        _table.Reposition();
        Utils.CallLater( () => {
            var c = NGUITools.AddWidgetCollider( _table.gameObject );
            c.center = new Vector3( c.center.x, c.center.y, 1 );
        } );
        // Resets the scroll position after the new rows are added.
        _dragPanel.ResetPositionAlt();
    }

    public void UpdateListItems() {
        _itemPool.ForEach( ( EventListItem x ) => { x.Update(); } );
    }
}
