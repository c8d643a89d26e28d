/*
 * Expandable pooled row for one marketplace that offers SELL for owned marketplaces and BUY for
 * locked ones. Update rebuilds every label and color from the bound marketplace each time it runs,
 * so Populate only stores the reference and callers must call Update afterward. Clicking a
 * collapsed row scrolls to it and asks the marketplace menu to select it. The button goes to the
 * menu's sell flow, or to a reward purchase whose callback refreshes either the whole list or just
 * this row.
 */
using Talbedex;
using MetaFiz;
using UnityEngine;

public class MarketplaceListItem : ExpandableListItem, IPoolable
{
	/// <summary>
	/// Shared by all rows; it is true only during the SelectItem call in OnClicked, so SfxEnabled
	/// reports true only while a click is being handled.
	/// </summary>
	static bool _sfxEnabled = false;
	
	public MetaMarketplace Marketplace { get; protected set; }
	public UIDraggablePanel Scrollview { get; set; }

	public MarketplaceListItem()
	{
	}
	
	public override bool Init (Transform parent, UITable parentTable)
	{
		// Only a newly created prefab gets the click handler and loses its icon objects, so a
		// reused row doesn't subscribe twice.
		bool newGO = base.Init (parent, parentTable);
		if (newGO)
		{
			UIEventListener.Get(_button).onClick += ButtonClicked;
			SetBgColor(NGUITools.ParseColor("dddddd"));
			
			GameObject.Destroy(_iconBg);
			_iconBg = null;
			
			GameObject.Destroy(_icon);
			_icon = null;
		}
		return newGO;
	}
	
	public void Populate(MetaMarketplace marketplace)
	{
		Marketplace = marketplace;
	}
	
	#region ExpandableListItem
	protected override bool SfxEnabled
	{
		get { return _sfxEnabled; }
	}
	
	protected override bool ButtonEnabled
	{
		get
		{
			// Collapsed rows never show the button; expanded locked rows always show it, and
			// unlocked rows show it only while the marketplace is open.
			if (!Expanded)
				return false;

            if (Marketplace.Locked)
				return Expanded;

			return Marketplace.isOpen;
		}
	}

	protected override bool LockVisible
	{
		get { return false; }
	}
	
	public override Vector2 DimensionsExpanded
	{
		get
		{
			if (ButtonEnabled)
			{
				// With the button shown, the body is at least one header height tall; a 60-high
				// header and a 40-high description give 60 + 60 + 6 = 126, against 106 without the
				// button.
				return new Vector2(Dimensions.x, Dimensions.y + Mathf.Max(Dimensions.y, _descriptionLabel.relativeSize.y * _descriptionLabelTransform.localScale.y) + 6.0f);
			}
			else
			{
				return new Vector2(Dimensions.x, Dimensions.y + _descriptionLabel.relativeSize.y * _descriptionLabelTransform.localScale.y  + 6.0f);
			}
		}
	}
	
	public override void Update()
	{
		NGUITools.SetActive(go, Marketplace != null && Scrollview.gameObject.active);
		
		if (Marketplace == null) return;
		
        if (Marketplace.isOpen)
        {
            _nameLabel.text = Marketplace.Name;
        }
        else
        {
            _nameLabel.text = string.Format("{0}: (Closed)", Marketplace.Name);
        }

        _nameLabel.transform.SetLocalPositionX(LockVisible ? -120.0f : -189.0f);
        _nameLabel.lineWidth = Marketplace.Locked ? 256 : 390;
		Talbedex.Utils.ShrinkLabelToFit(_nameLabel);
        _descriptionLabel.text = string.IsNullOrEmpty(Marketplace.description) ? "No description." : Marketplace.description;

        _statusLabel.text = Marketplace.Locked ? "To Purchase" : string.Empty;

        string buttonLabel = Marketplace.Locked ? "BUY" : "SELL";
        
        if (Marketplace.GetReward() != null && Marketplace.Locked)
        {
            _priceLabel.text = Marketplace.GetReward().GetPriceString();
        }
        else
        {
            _priceLabel.text = string.Empty;
        }

        if (MarketplaceMenu.Instance.SelectedItem == this)
        {
            SetBgColor("fff668");
        }
        else
        {
            SetBgColor(NGUITools.ParseColor("dddddd"));
        }

        _buttonLabel.text = buttonLabel;
		// SELL has four letters and gets the smaller scale of 32; BUY gets 38.
		float scale = (_buttonLabel.text.Length > 3 ? 32.0f : 38.0f);
		_buttonLabel.transform.SetLocalScaleX(scale);
		_buttonLabel.transform.SetLocalScaleY(scale);
		UpdateExpandedVisualState();
	}
	
	protected override void OnClicked(GameObject g)
	{
		if (!Expanded)
		{
			// Scrolls by the expanded height plus table padding before selecting, so the grown row
			// stays in view.
			Scrollview.ScrollToItemY(go, DimensionsExpanded.y + _parentTable.padding.y);
			_sfxEnabled = true;
			MarketplaceMenu.Instance.SelectItem(this);
			_sfxEnabled = false;
		}
	}
	
	protected override void UpdateExpandedVisualState()
	{
		base.UpdateExpandedVisualState();
		
		if (Expanded)
		{
			SetBgColor("fff668");
		}
		else
		{
			if (Marketplace.Locked)
			{
				SetBgColor("dddddd");
			}
			else
			{
				SetBgColor("a7e4bb");
			}
		}
	}
	
	protected override void UpdateCollider()
	{
		// The collider sits at z -1, in front of the row's widgets, and is 6 units taller than the
		// widgets.
		BoxCollider collider = NGUITools.AddWidgetColliderFiltered(go, _parentTable.tagToSkip);
		
		Vector3 center = collider.center;
		center.z = -1.0f;
		collider.center = center;
		
		Vector3 size = collider.size;
		size.y += 6f;
		collider.size = size;
	}
	#endregion

    public void PurchaseMarketplace()
    {
        if (Marketplace.Locked && Marketplace.GetReward() != null)
        {
			MetaRewardManager.Instance.GetReward(Marketplace.GetReward(), () => 
			{
				// A rotating marketplace refreshes the manager and flags the menu list for a
				// rebuild; any other marketplace refreshes only this row.
				if (Marketplace.isRotatingMarketplace) {
	                MarketplaceManager.Instance.Update();
					MarketplaceMenu.Instance.updateList = true;
				}
				else {
	                Update();
				}
			}, null);
        }
    }

    private void ButtonClicked(GameObject g)
    {
        if (!Marketplace.Locked)
        {
            MarketplaceMenu.Instance.SellButtonClicked();
        }
        else
        {
            PurchaseMarketplace();
        }
    }
	
	#region IPoolable
	
	public bool Available
	{
		get { return Marketplace == null; }
	}

	public void Release()
	{
		Populate(null);
		Update();
	}
	
	#endregion
}
