/*
 * Pooled row showing one taste profile. Populate parents it and writes the quantity. It adds a
 * colour-tagged text of liked and disliked flavours, plus optional extra-budget and style-only
 * lines. It then sizes the background and quantity bar to the printed text height and returns that
 * height for the caller's layout. A null profile hides the row and marks it Available, which is
 * how Release returns it to the pool.
 */
using UnityEngine;
using Talbedex;
using MetaFiz;
using Extensions = Talbedex.Extensions;

public class FavoredStyleListItem : IPoolable
{
    public GameObject go;

    GameObject _quantityGroup;
    UILabel _quantityLabel;
    UILabel _descriptionLabel;
    UISprite _bg;
    UISprite _bar;
    UISprite _quantityBg;

    public FavoredStyleListItem()
    {
        go = Utils.InstantiateGameObject("Prefabs/Components/FavoredStyleItem");
        _quantityGroup = go.transform.Find("Quantity").gameObject;
        _quantityLabel = _quantityGroup.transform.Find("Label").GetComponent<UILabel>();
        _quantityBg = _quantityGroup.transform.Find("Sprite (whitedot)").GetComponent<UISprite>();
        _descriptionLabel = go.transform.Find("DescriptionLabel").GetComponent<UILabel>();
        _bg = go.transform.Find("bg").GetComponent<UISprite>();
    }

    public MetaTasteProfile Profile { get; private set; }
    public float Populate(MetaTasteProfile profile, float quantity, Transform parent)
    {
        this.Profile = profile;
        go.transform.parent = parent;
        // Visibility is set before the early return, so a null profile both hides the row and
        // reports a height of 0.
        NGUITools.SetActive(go, profile != null);
        if (profile == null)
            return 0;

        _quantityLabel.text = string.Format("{0:F0}", quantity);

        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("[009900]Likes:[-] ");
        // first tracks whether any name has been appended, giving comma separators between names
        // and "None" for an empty list.
        bool first = true;
        foreach (int flavorId in profile.desiredFlavors)
        {
            if (first)
                first = false;
            else
                sb.Append(", ");
            MetaFlavor flavor = MetaFlavorManager.Instance.Get(flavorId);
            sb.Append(flavor.Name);
        }
        if (first)
            sb.Append("None");
        sb.Append("\n[990000]Dislikes:[-] ");
        first = true;
        foreach (int flavorId in profile.dislikedFlavors)
        {
            if (first)
                first = false;
            else
                sb.Append(", ");
            MetaFlavor flavor = MetaFlavorManager.Instance.Get(flavorId);
            sb.Append(flavor.Name);
        }
        if (first)
            sb.Append("None");

        // The extra-budget line is added only for a positive amount; zero or negative adds
        // nothing.
        if (profile.addedBudget > 0)
            sb.AppendFormat("\nSpends [ffffff]`[-]{0} extra for this style.", profile.addedBudget);

        if (profile.requiresStyleToMatch)
            sb.AppendFormat("\nWill drink ONLY this style.");

        _descriptionLabel.text = sb.ToString();
        // The printed height is multiplied by the label's y scale to get local units; a print
        // height of 3 at scale 20 gives 60, so the background becomes 70, the quantity bar 60, and
        // the label sits at -35.
        float ySize = _descriptionLabel.font.CalculatePrintedSize(_descriptionLabel.text, _descriptionLabel.supportEncoding, _descriptionLabel.symbolStyle).y * _descriptionLabel.transform.localScale.y;

        _bg.transform.SetLocalScaleY(ySize + 10);
        _quantityBg.transform.SetLocalScaleY(ySize);
        _quantityLabel.transform.SetLocalPositionY(ySize * -0.5f - 5);

        // The returned height includes the 10 units of padding given to the background.
        return ySize + 10;
    }

    public bool Available { get { return Profile == null; } }

    public void Release()
    {
        Populate(null, 0, null);
    }
}
