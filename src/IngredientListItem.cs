/*
 * Ingredient row in the brew menu, built on ExpandableListItem. Init adds a VC button and a
 * buy-button handler, and Populate sets the icon, id and category colour. Update refreshes name,
 * owned count, price and description, then reapplies the expanded layout. Only one ingredient row
 * stays expanded at a time, tracked through the BrewMenu singleton's ExpandedIngredientItem.
 * Buying grants the item's reward through the reward manager and refreshes the row, and a null
 * item marks the row Available for its pool.
 */
using UnityEngine;
using Talbedex;
using MetaFiz;

using System.Text;

public class IngredientListItem : ExpandableListItem, IPoolable
{
    public MetaItem Item { get; protected set; }
    public UIDraggablePanel Scrollview { get; set; }
    public VCButtonBase VCButton { get; protected set; }

    public IngredientListItem() { }

    public override bool Init(Transform parent, UITable parentTable)
    {
        var result = base.Init(parent, parentTable);

        // One-time setup runs only when the base actually created the prefab, so a repeat Init
        // does not add a second click handler.
        if (result)
        {
            VCButton = go.GetComponent<VCButtonNgui>();
            // A VCButtonNgui already on the prefab is reused; one is added only when none exists.
            if (VCButton == null)
                VCButton = go.AddComponent<VCButtonNgui>();

            UIEventListener.Get(_button).onClick += new UIEventListener.VoidDelegate(ButtonClicked);

            _iconBg.color = Color.white;

            _priceLabel.transform.SetLocalPositionY(-27.5f);
        }

        return result;
    }

    public void Populate(MetaItem item)
    {
        Item = item;
        if (Item == null) return;

        string color = string.Empty;
        switch (Item.type)
        {
            case EItemType.Grain:
                color = "f4d055";
                break;
            case EItemType.Hop:
                color = "83e230";
                break;
            case EItemType.RecipeModifier:
                color = "ff7825";
                break;
            case EItemType.Water:
                color = "50ccff";
                break;
            case EItemType.Yeast:
                color = "dbd9c1";
                break;
        }

        _icon.spriteName = item.GetAdjustedSpriteName();
        _idLabel.text = item.GetIdentifier();
        _icon.ScaleAbsolute(2);

        SetBgColor(color);
    }

    /// <summary>
    /// The buy button shows only for an expanded, unlocked item that can be bought from the brew
    /// menu.
    /// </summary>
    protected override bool ButtonEnabled { get { return Item != null && Expanded && !Item.Locked && Item.canPurchasedFromBrewMenu; } }
    protected override bool LockVisible { get { return false; } }

    public override Vector2 DimensionsExpanded
    {
        get
        {
            // The expanded height adds the larger of the scaled description height and the
            // collapsed height, plus 6; collapsed 60 with a 40-unit description gives 60 + 60 + 6
            // = 126.
            return new Vector2(Dimensions.x, Dimensions.y + Mathf.Max((_descriptionLabel.relativeSize.y * _descriptionLabelTransform.localScale.y), Dimensions.y) + 6);
        }
    }

    public override void Update()
    {
        NGUITools.SetActive(go, Item != null);
        if (Item == null)
            return;

        _nameLabel.text = string.Format("{0}", Item.Name);
        _statusLabel.text = Item.Locked ? "Locked" : string.Format("Owned: {0}", Item.quantityOwned);

        _priceLabel.text = Item.GetReward() == null ? "`???" : Item.GetReward().GetPriceString();
        // Items that cannot be bought here show no price even when they have a reward.
        if (!Item.canPurchasedFromBrewMenu)
            _priceLabel.text = string.Empty;

        StringBuilder sb = new StringBuilder();

        Utils.ShrinkLabelToFit(_nameLabel, 2);

        sb.Append(Item.description);
        _descriptionLabel.text = sb.ToString();

        // Reapplying the visual state after the text changes keeps the size, button and collider
        // in step with the new content.
        UpdateExpandedVisualState();
    }

    protected override void UpdateCollider()
    {
        BoxCollider collider = NGUITools.AddWidgetColliderFiltered(go, _parentTable.tagToSkip);
        Vector3 v = collider.center;
        v.z = -1;
        collider.center = v;
        v = collider.size;
        v.y += 6; // add extra room for pesky descriptions
        collider.size = v;
    }

    protected override void OnClicked(GameObject g)
    {
        base.OnClicked(g);

        if (Expanded)
        {
            // The previously expanded row is collapsed before this one is recorded, keeping a
            // single expanded row; Scrollview must be assigned before a row can be expanded.
            if (MenuBaseSingleton<BrewMenu>.Instance.ExpandedIngredientItem != null)
                MenuBaseSingleton<BrewMenu>.Instance.ExpandedIngredientItem.SetExpanded(false);
            MenuBaseSingleton<BrewMenu>.Instance.ExpandedIngredientItem = this;

            Scrollview.ScrollToItemY(go, DimensionsExpanded.y + _parentTable.padding.y);
        }
        else
        {
            MenuBaseSingleton<BrewMenu>.Instance.ExpandedIngredientItem = null;
        }
    }

    private void ButtonClicked(GameObject g)
    {
        if (Item.GetReward() == null)
        {
            Log.Warning("Cannot buy, Item " + Item.Name + " has no reward.");
            return;
        }

        if (Item.Locked)
        {
            Log.Warning("Cannot buy, Item " + Item.Name + " is locked.");
            return;
        }

        // The reward is requested with the item's reward id, and the row then refreshes to show
        // the new owned count.
        MetaRewardManager.Instance.GetReward(Item.rewardId);

        Update();
    }

    public bool Available { get { return Item == null; } }

    public void Release()
    {
        Populate(null);
    }
}
