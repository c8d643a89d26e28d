/*
 * Expandable pooled row showing an ingredient a recipe needs, the needed quantity and, when it can
 * be bought from the brew menu, its price. The static ExpandedItem lets only one row stay open:
 * expanding a row collapses the previous one, and emptying or collapsing a row clears the slot.
 * Populate sets the icon and a background color by ingredient type, while Update fills the text
 * labels.
 */
using System;
using Talbedex;
using MetaFiz;
using UnityEngine;

public class PurchaseIngredientListItem : ExpandableListItem, IPoolable
{
	public static PurchaseIngredientListItem ExpandedItem;
	
	public MetaItem Item { get; protected set; }
	public int Quantity { get; protected set; }
	public UIDraggablePanel Scrollview { get; set; }

	public PurchaseIngredientListItem()
	{
	}

	public override bool Init (Transform parent, UITable parentTable)
	{
		bool newGO = base.Init (parent, parentTable);
		if (newGO)
		{
			_iconBg.color = Color.white;
			_priceLabel.transform.SetLocalPositionY(-27.5f);
			_descriptionLabel.lineWidth = 410;
		}
		return newGO;
	}

	public void Populate(MetaItem item, int quantity)
	{
		Item = item;
		// A null item hides the row, marks it free for the pool and collapses it, giving up the
		// shared expanded slot if this row held it.
		NGUITools.SetActive(go, item != null);
		if (Item == null)
		{
			if (ExpandedItem == this)
			{
				ExpandedItem = null;
			}
			SetExpanded(false);
			return;
		}
		
		
		String rarityColor = string.Empty;
		switch (Item.type)
		{
		case EItemType.Grain: rarityColor = "f4d055"; break;
		case EItemType.Hop: rarityColor = "83e230"; break;
		case EItemType.RecipeModifier: rarityColor = "ff7825"; break;
		case EItemType.Water: rarityColor = "50ccff"; break;
		case EItemType.Yeast: rarityColor = "dbd9c1"; break;
		}
		
		_icon.spriteName = item.GetAdjustedSpriteName();
		_idLabel.text = item.GetIdentifier();
		_icon.ScaleAbsolute(2.0f);
		Quantity = quantity;
		
		SetBgColor(rarityColor);
	}

	#region ExpandableListItem
	
	protected override bool ButtonEnabled
	{
		get { return false; }
	}
	
	protected override bool LockVisible
	{
		get { return false; }
	}
	
	public override Vector2 DimensionsExpanded
	{
		get { return new Vector2(Dimensions.x, Dimensions.y + Mathf.Max(_descriptionLabel.relativeSize.y * _descriptionLabelTransform.localScale.y, Dimensions.y) + 6.0f); }
	}
	
	public override void Update()
	{
		NGUITools.SetActive(go, Item != null);
		if (Item == null) return;
		_nameLabel.text = string.Format("{0}", Item.Name);
		_statusLabel.text = string.Format("Needed: {0}", Quantity);

		if (Item.canPurchasedFromBrewMenu)
		{
			// Items with no reward show a placeholder instead of a price.
			_priceLabel.text = Item.GetReward() == null ? "`???" : Item.GetReward().GetPriceString();
		}
		else
		{
			_priceLabel.text = string.Empty;
		}
		_descriptionLabel.text = Item.description;
		
		UpdateExpandedVisualState();
	}
	
	protected override void OnClicked(GameObject g)
	{
		base.OnClicked(g);
		
		//Only allow expansion; the parent class handles this
		if (Expanded)
		{
			// Collapse the previously open row before taking the shared slot.
			if (ExpandedItem != null)
			{
				ExpandedItem.SetExpanded(false);
			}
			
			ExpandedItem = this;
			Scrollview.ScrollToItemY(go, DimensionsExpanded.y + _parentTable.padding.y);
		}
		else
		{
			ExpandedItem = null;
		}
	}
	#endregion

	#region IPoolable
	
	public bool Available
	{
		get { return Item == null; }
	}

	public void Release()
	{
		// Detached from its table before Populate hides it.
		go.transform.parent = null;
		Populate(null, 0);
	}
	
	#endregion
}
