/*
 * Shop row for an ItemShopItem, built on ExpandableListItem. Populate resolves the shop entry's
 * reward and uses its first item for icon, id and category colour. Update shows the reward name,
 * remaining quantity, price and description. The buy button takes one unit from the shop entry and
 * grants the reward. A static ExpandedItem keeps at most one row expanded across all instances,
 * and the collapsed width is fixed at 660 instead of read from the background. Release detaches
 * the row and clears it, so Available reports true.
 */
using UnityEngine;
using Talbedex;
using MetaFiz;
using Extensions = Talbedex.Extensions;

public class ItemShopListItem : ExpandableListItem, IPoolable
{
    public ItemShopItem ItemShopItem { get; protected set; }
    public UIDraggablePanel Scrollview { get; set; }
    /// <summary>
    /// Shared by every instance; OnClicked and Populate(null) keep it pointing at the one expanded
    /// row or at null.
    /// </summary>
    public static ItemShopListItem ExpandedItem;

    /// <summary>
    /// Looked up from the reward manager on every access, so it follows the current shop entry
    /// without caching.
    /// </summary>
    public MetaReward Reward { get { return ItemShopItem == null ? null : MetaRewardManager.Instance.Get(ItemShopItem.rewardId); } }
    public MetaItem ItemFromReward
    {
        get
        {
            MetaReward reward = Reward;
            // Only the first item id in the reward is used; a reward with no ids yields null.
            if (reward != null && Reward.metaItemIds != null && Reward.metaItemIds.Length > 0)
                return MetaItemManager.Instance.Get(Reward.metaItemIds[0]);
            return null;
        }
    }

    public ItemShopListItem()
    {
    }

    public override bool Init(Transform parent, UITable parentTable)
    {
        var result = base.Init(parent, parentTable);

        if (result)
        {
            _iconBg.color = Color.white;

            // Labels and the button are shifted and line widths widened to fit the fixed 660-wide
            // shop row.
            _priceLabel.transform.SetLocalPositionX(448);
            _statusLabel.transform.SetLocalPositionX(448);
            _priceLabel.transform.SetLocalPositionY(-27.5f);

            _nameLabel.lineWidth = 456;
            _descriptionLabel.lineWidth = 550;

            _button.transform.SetLocalPositionX(414f);

            UIEventListener.Get(_button).onClick += new UIEventListener.VoidDelegate(ButtonClicked);
        }

        return result;
    }

    void ButtonClicked(GameObject go)
    {
        // With no stock left nothing happens; otherwise one unit is taken from the entry before
        // the reward is granted and the row refreshed.
        if (ItemShopItem.quantityAvailable > 0)
        {
            ItemShopItem.quantityAvailable--;

            MetaRewardManager.Instance.GetReward(ItemShopItem.rewardId);
            Update();
        }
    }

    public void Populate(ItemShopItem item)
    {
        ItemShopItem = item;

        NGUITools.SetActive(go, item != null);
        if (ItemShopItem == null)
        {
            // The static reference is cleared before collapsing so a released row no longer counts
            // as the expanded one; because go was just deactivated, SetExpanded plays no sound.
            if (ExpandedItem == this)
                ExpandedItem = null;
            SetExpanded(false);
            return;
        }

        // These defaults remain when the reward has no item, since PopulateWithMetaItem returns
        // early for null.
        _icon.spriteName = "recipe_modifier";

        SetBgColor("ff7825");
        _idLabel.text = string.Empty;

        PopulateWithMetaItem(ItemFromReward);

        _bgTransform.SetLocalPositionY(-1);
        _icon.ScaleAbsolute(2);
    }

    void PopulateWithMetaItem(MetaItem item)
    {
        if (item == null)
            return;

        string color = "ff7825";
        switch (item.type)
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

        SetBgColor(color);

        _idLabel.text = item.GetIdentifier();
    }

    protected override bool ButtonEnabled { get { return Expanded && ItemShopItem.quantityAvailable > 0; } }
    protected override bool LockVisible { get { return false; } }

    protected override Vector2 Dimensions
    {
        get
        {
            if (_dimensions == Vector2.zero)
            {
                var scale = _bgTransform.localScale;
                // The width is fixed and only the height comes from the background; a 600 by 70
                // background gives 660 by 70.
                _dimensions = new Vector2(660, scale.y);
            }

            return _dimensions;
        }
    }

    public override Vector2 DimensionsExpanded
    {
        get
        {
            // Same rule as the ingredient row: a collapsed height of 70 with a 100-unit
            // description gives 70 + 100 + 6 = 176.
            return new Vector2(Dimensions.x, Dimensions.y + Mathf.Max((_descriptionLabel.relativeSize.y * _descriptionLabelTransform.localScale.y), Dimensions.y) + 6);
        }
    }

    public override void Update()
    {
        // Rows whose reward resolves to no item are hidden and left untouched.
        NGUITools.SetActive(go, ItemFromReward != null);
        if (ItemFromReward == null)
            return;

        _nameLabel.text = Reward == null ? "???" : Reward.Name;
        _statusLabel.text = string.Format("Available: {0}", ItemShopItem.quantityAvailable);

        _priceLabel.text = Reward == null ? "`???" : Reward.GetPriceString();

        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // A sold-out note is placed ahead of the description once the quantity reaches zero or
        // below.
        if (ItemShopItem.quantityAvailable <= 0)
            sb.Append("[2f2f2f]Sold Out.[-]\n");
        sb.Append(ItemFromReward == null ? "???" : ItemFromReward.description);
        _descriptionLabel.text = sb.ToString();

        UpdateExpandedVisualState();
    }

    protected override void OnClicked(GameObject g)
    {
        base.OnClicked(g);

        if (Expanded)
        {
            if (ExpandedItem != null)
                ExpandedItem.SetExpanded(false);
            ExpandedItem = this;

            Scrollview.ScrollToItemY(go, DimensionsExpanded.y + _parentTable.padding.y);
        }
        else
        {
            ExpandedItem = null;
        }
    }

    public bool Available { get { return ItemShopItem == null; } }

    public void Release()
    {
        // The row is detached from its table before clearing, so the next Init or ParentTo places
        // it afresh.
        go.transform.parent = null;
        Populate(null);
    }
}
