/*
 * A brew-menu ingredient slot that holds one MetaItem, shows its sprite and identifier, and can be
 * dragged out of or dropped onto. SetDragIcon must run first: it hides the glow and hooks a hold
 * handler onto the slot's button, and that handler starts a drag once the finger has moved far
 * enough.
 */
using UnityEngine;
using Talbedex;
using MetaFiz;

public class IngredientDragIconDropZone : DragIconDropZoneBase
{
	public int gridNumber;
	public UISprite chosenSprite;
	public UISprite glowSprite;
	public UISprite templateSprite;
	public UILabel label;

	private VCButtonBase _button;

	public MetaItem Item { get; private set; }

	public override bool GlowVisible
	{
		get { return glowSprite.enabled; }
		set { glowSprite.enabled = value; }
	}

	public override void SetDragIcon(DragIconBase dragIcon)
	{
		base.SetDragIcon(dragIcon);
		GlowVisible = false;

		_button = GetComponent<VCButtonNgui>();
		if (_button == null)
			_button = gameObject.AddComponent<VCButtonNgui>();
		_button.releaseOnMoveOut = false;
		_button.OnHold = OnVCButtonHold;
	}

	public override object GetData()
	{
		return Item;
	}

	public override void OnDragIconDrop(object data)
	{
		SetItem(data as MetaItem);
	}

	public void SetItem(MetaItem item)
	{
		Item = item;
		chosenSprite.enabled = item != null;
		label.enabled = item != null;
		if (item != null) {
			chosenSprite.spriteName = item.GetAdjustedSpriteName();
			chosenSprite.ScaleAbsolute(2f);
			label.text = item.GetIdentifier();
		}
	}

	public void SetTemplateItem(MetaItem item, bool locked)
	{
		// The template sprite stays hidden for a locked slot, even when an item is given.
		templateSprite.enabled = item != null && !locked;
		if (item != null) {
			templateSprite.spriteName = item.GetAdjustedSpriteName();
			templateSprite.ScaleAbsolute(2f);
		}
	}

	private void OnVCButtonHold(VCButtonBase vcb)
	{
		// Drags are refused for an empty slot, while a drag is already running, and before the
		// new-user tutorial is done.
		if (Item == null || _dragIcon.Dragging || TutorialManager.Instance.SessionTutorialStep != ETutorialStep.DoneNewUserTutorial)
			return;

		// The touch must have moved more than 10 units from where it started, since 100 is the
		// squared distance; the slot is emptied before the drag takes its item.
		if ((vcb.TouchWrapper.swipeOrigin - vcb.TouchWrapper.position).sqrMagnitude > 100f) {
			MetaItem item = Item;
			SetItem(null);
			_dragIcon.StartDrag(item, vcb.TouchWrapper, this);
		}
	}
}
