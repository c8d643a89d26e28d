/*
 * Drag icon for ingredients. On drag start it fills its IngredientIcon from the dragged MetaItem.
 * On drop it places the item in the target zone and sends that zone's previous item back to the
 * zone the drag came from. Then it asks the brew menu to re-evaluate the recipe and re-enables the
 * ingredients panel.
 */
using UnityEngine;
using MetaFiz;
using Talbedex;

public class IngredientDragIcon : DragIconBase
{
	protected IngredientIcon _icon;
	
	public IngredientDragIcon(Transform parent) : base(parent)
	{
	
	}
	
	protected override void Init(Transform parent)
	{
		base.Init(parent);
		_icon = new IngredientIcon(go);
	}
	
	public override void StartDrag(object data, VCTouchWrapper tw, DragIconDropZoneBase lastDropZone)
	{
		base.StartDrag(data, tw, lastDropZone);
		_icon.Populate(Data as MetaItem);
	}
	
	protected override void Drop()
	{
		if(ActiveDropZone != null)
		{
			// The zone's current item is read before the zone is cleared, so it can be handed to
			// the source zone as a swap; dropping back onto the same zone skips the swap.
			var removeData = ActiveDropZone.GetData() as MetaItem;
			ActiveDropZone.OnDragIconDrop(null);
			if(_lastDropZone != null && _lastDropZone != ActiveDropZone)
			{
				_lastDropZone.OnDragIconDrop(removeData);
			}
			ActiveDropZone.GlowVisible = false;
			ActiveDropZone.OnDragIconDrop(Data);
		}
		
		// A recipe check runs whenever either zone may have changed, including a drop outside any
		// zone after dragging out of one.
		if(ActiveDropZone != null || _lastDropZone != null)
			MenuBaseSingleton<BrewMenu>.Instance.EvaluateRecipe();
		
		MenuBaseSingleton<BrewMenu>.Instance.SetIngredientsDraggablePanelEnabled(true);
	}
}
