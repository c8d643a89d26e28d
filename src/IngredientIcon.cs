/*
 * Wraps an existing icon object by finding its sprite, background and label children, and Populate
 * lays them out relative to the background's size.
 */
using UnityEngine;
using Extensions = Talbedex.Extensions;
using Talbedex;
using MetaFiz;

public class IngredientIcon
{
    public GameObject Go { get; private set; }
    UISprite _sprite;
    UISprite _bgSprite;
    UILabel _label;

    public IngredientIcon(GameObject go)
    {
        Go = go;
        try
        {
            _sprite = go.transform.Find("sprite").GetComponent<UISprite>();
            _bgSprite = go.transform.Find("background").GetComponent<UISprite>();
            _label = go.transform.Find("label").GetComponent<UILabel>();
        }
        catch
        {
            // A failed lookup is logged rather than thrown, leaving that field and any after it
            // null.
            Log.Error("Could not create ingredient icon from GO with name " + go.name);
        }
    }

    public void Populate(MetaItem item)
    {
        _sprite.spriteName = item.GetAdjustedSpriteName();

        var scale = _bgSprite.transform.localScale;

        // Sprite scale follows the background width: a 64-wide background gives scale 2, a 32-wide
        // one gives 1.
        _sprite.ScaleAbsolute(scale.x / 64 * 2);

        _label.text = item.GetIdentifier();
        // The label is placed at 45% of the background's width along x and 45% of its height
        // downward.
        _label.transform.SetLocalPositionX(scale.x * 0.45f);
        _label.transform.SetLocalPositionY(scale.y * -0.45f);
    }
}
