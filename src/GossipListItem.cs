/*
 * Pooled gossip row. Init builds the prefab once, with a randomly chosen silhouette, and only
 * reparents it on reuse. Populate fills the number and message with placeholder substitution and
 * tints the background by whether the gossip is positive. Release hides the row and marks it
 * Available again. The populated flag is the pooling state shared by Populate, Release and
 * Available.
 */
using UnityEngine;
using MetaFiz;
using Talbedex;
using Extensions = Talbedex.Extensions;

public class GossipListItem : IPoolable
{
    public GameObject go;

    UILabel _numLabel;
    UILabel _messageLabel;

    UISprite _bg;
    UISprite _character;

    EBatchState _lastState;

    public bool populated;
    int _num;
    public int Num
    {
        get { return _num; }
        set
        {
            _num = value;
            _numLabel.text = _num.ToString();
        }
    }

    public GossipListItem()
    {
    }

    public void Init(Transform parent)
    {
        if (go == null)
        {
            go = Utils.InstantiateGameObject("Prefabs/Components/GossipListItem", parent);
            _numLabel = go.transform.Find("numLabel").GetComponent<UILabel>();
            _messageLabel = go.transform.Find("messageLabel").GetComponent<UILabel>();

            _bg = go.transform.Find("bg").GetComponent<UISprite>();
            _character = go.transform.Find("sprite").GetComponent<UISprite>();

            _character.spriteName = string.Format("sil_0{0}", Utils.RandomRange(1, 6));
            _character.ScaleAbsolute(2);
        }
        else
        {
            go.transform.parent = parent;
        }
    }

    public void Populate(int num, int gossipId, MetaBeerBatch batch)
    {
        MetaGossip gossip = MetaGossipManager.Instance.Get(gossipId);
        // A missing gossip entry or batch returns before anything is set, so a released row stays
        // hidden and Available.
        if (gossip == null)
            return;

        if (batch == null)
            return;

        NGUITools.SetActive(go, true);

        Num = num;

        // Placeholders are swapped for batch and player data; a message "[name] brewed [style]"
        // becomes the user's name followed by the recipe's style name.
        _messageLabel.text = gossip.message
            .Replace("[style]", batch.GetRecipe().GetStyle().Name)
            .Replace("[name]", FizMain.User.Name)
            .Replace("[price]", string.Format("[ffffff]`[-]{0}", batch.salePrice))
            .Replace("[market]", batch.GetOriginalMarketplace().Name);

        if (gossip.positive)
            _bg.color = NGUITools.ParseColor("5bf481");
        else
            _bg.color = NGUITools.ParseColor("ff5638");

        // These two ids replace the random silhouette with "sil_05"; Init does not reset it, so
        // the replacement remains when the row is reused.
        if (gossipId == 21 || gossipId == 22)
        {
            _character.spriteName = "sil_05";
            _character.ScaleAbsolute(2);
        }

        _bg.alpha = 0.65f;

        populated = true;
    }

    void HideIfAvailable()
    {
        if (!populated)
            NGUITools.SetActive(go, false);
    }

    public void Release()
    {
        populated = false;
        HideIfAvailable();
    }

    public bool Available { get { return !populated; } }
}
