/*
 * Base for a collapsible row in an NGUI table. Init instantiates the row prefab once, caches its
 * child widgets, and makes a click on the row toggle expansion through SetExpanded. Expanding
 * grows both backgrounds to DimensionsExpanded, shows the second background and the description,
 * re-evaluates button and lock visibility, rebuilds the collider and asks the parent table to
 * reposition. Subclasses tailor the row by overriding Dimensions, DimensionsExpanded,
 * ButtonEnabled, LockVisible, SfxEnabled and Update. A parent table must be set before any
 * expansion change, since UpdateExpandedVisualState and UpdateCollider both read it.
 */
using UnityEngine;

using Talbedex;

public class ExpandableListItem
{
    protected Transform _transform;
    public GameObject go;

    protected UILabel _idLabel;
    protected UILabel _nameLabel;
    protected UILabel _priceLabel;
    protected UILabel _statusLabel;
    protected UILabel _descriptionLabel;
    protected Transform _descriptionLabelTransform;

    protected UISprite _bg;
    protected Transform _bgTransform;

    protected UISprite _bg2;
    protected Transform _bg2Transform;

    protected UISprite _icon;
    protected UISprite _iconBg;

    protected UISprite _lock;


    protected GameObject _button;
    protected UILabel _buttonLabel;
    protected Transform _buttonLabelTransform;

    protected UIDragPanelContents _dragPanelContents;

    protected UITable _parentTable;

    protected bool _inited;
    protected Vector2 _dimensions;

    public virtual bool Expanded { get; protected set; }

    public Transform IconTransform { get { return _icon.transform; } }
    public GameObject ButtonGo { get { return _button; } }

    /// <summary>
    /// This constructor creates nothing; Init must be called before the item is used, as the pooled
    /// subclasses do.
    /// </summary>
    public ExpandableListItem() { }

    public ExpandableListItem(Transform parent)
    {
        // This overload takes the UITable from the parent itself, so the parent must carry one for
        // later repositioning and collider filtering to work.
        Init(parent, parent.GetComponent<UITable>());
    }

    public ExpandableListItem(Transform parent, UITable parentTable)
    {
        Init(parent, parentTable);
    }

    public virtual bool Init(Transform parent, UITable parentTable)
    {
        // already inited
        if (_inited) return false;

        go = Talbedex.Utils.InstantiateGameObject("Prefabs/Components/ExpandableListItem", parent);

        _transform = go.transform;

        _parentTable = parentTable;

        _idLabel = _transform.Find("idLabel").GetComponent<UILabel>();
        _nameLabel = _transform.Find("nameLabel").GetComponent<UILabel>();
        _priceLabel = _transform.Find("priceLabel").GetComponent<UILabel>();
        _statusLabel = _transform.Find("statusLabel").GetComponent<UILabel>();
        _descriptionLabel = _transform.Find("descriptionLabel").GetComponent<UILabel>();
        _descriptionLabelTransform = _descriptionLabel.transform;

        _bg = _transform.Find("bg").GetComponent<UISprite>();
        _bgTransform = _bg.transform;

        _bg2 = _transform.Find("bg2").GetComponent<UISprite>();
        _bg2Transform = _bg2.transform;

        _icon = _transform.Find("icon").GetComponent<UISprite>();
        _iconBg = _transform.Find("iconBg").GetComponent<UISprite>();

        _button = _transform.Find("button").gameObject;
        _buttonLabel = _button.transform.Find("Label").GetComponent<UILabel>();
        _buttonLabelTransform = _buttonLabel.transform;

        _lock = _transform.Find("lock").GetComponent<UISprite>();

        _dragPanelContents = go.GetComponent<UIDragPanelContents>();

        UIEventListener.Get(go).onClick += new UIEventListener.VoidDelegate(OnClicked);

        _inited = true;

        return true;
    }

    /// <summary>
    /// Re-homes an existing row and finds the draggable panel again from its new ancestors, so
    /// dragging the row scrolls the panel it now sits in.
    /// </summary>
    public virtual void ParentTo(Transform parent, UITable parentTable)
    {
        if (go != null)
            _transform.parent = parent;
        _parentTable = parentTable;

        if (_dragPanelContents != null)
            _dragPanelContents.draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(go);
    }


    protected virtual Vector2 Dimensions
    {
        get
        {
            // The collapsed size is read lazily from the background's local scale and then cached;
            // a zero vector means not yet measured, so it must be read before any expansion
            // rescales the background.
            if (_dimensions == Vector2.zero)
            {
                var scale = _bgTransform.localScale;
                _dimensions = new Vector2(scale.x, scale.y);
            }

            return _dimensions;
        }
    }

    public virtual Vector2 DimensionsExpanded
    {
        get
        {
            return new Vector2(Dimensions.x, Dimensions.y + 80);
        }
    }


    protected virtual bool ButtonEnabled { get { return false; } }
    protected virtual bool LockVisible { get { return ButtonEnabled; } }

    protected virtual void OnClicked(GameObject g)
    {
        SetExpanded(!Expanded);
    }

    protected virtual bool SfxEnabled { get { return true; } }
    public virtual bool SetExpanded(bool expanded)
    {
        // Returns false with no side effects when the state is already the requested one, so
        // callers can tell whether anything changed.
        if (Expanded == expanded) return false;

        // The tick sound is skipped while the row's GameObject is inactive or the subclass turns
        // sound effects off.
        if (go.active && SfxEnabled)
           Talbedex.Audio.Instance.PlaySfx("tick", expanded ? -0.75f : -0.5f, 0);

        Expanded = expanded;
        UpdateExpandedVisualState();

        return true;
    }

    protected virtual void UpdateExpandedVisualState()
    {
        var dimensions = Expanded ? DimensionsExpanded : Dimensions;

        _bgTransform.SetLocalScaleX(dimensions.x);
        _bgTransform.SetLocalScaleY(dimensions.y);

        _bg2Transform.SetLocalScaleX(dimensions.x);
        _bg2Transform.SetLocalScaleY(dimensions.y);
        if (Expanded)
        {
            // Here _dimensions holds the cached collapsed size, so bg2 covers only the added
            // strip; a collapsed height of 60 expanded to 140 gives bg2 a height of 80.
            var scale = dimensions.y - _dimensions.y;
            _bg2Transform.SetLocalScaleY(scale);
        }

        _bg2.gameObject.active = Expanded;
        _descriptionLabel.gameObject.active = Expanded;

        NGUITools.SetActive(_button, ButtonEnabled);
        NGUITools.SetActive(_lock.gameObject, LockVisible);

        // The collider is rebuilt after the rescale so its bounds match the new size.
        UpdateCollider();


        // Flagging the table makes it lay rows out again for the changed height.
        _parentTable.repositionNow = true;
    }

    protected virtual void UpdateCollider()
    {
        // The collider is fitted to the widgets, skipping the table's tag, and its centre is then
        // set to z = -1.
        BoxCollider collider = NGUITools.AddWidgetColliderFiltered(go, _parentTable.tagToSkip);
        Vector3 v = collider.center;
        v.z = -1;
        collider.center = v;
    }


    public virtual void Update()
    {
    }


    protected virtual void SetBgColor(string color)
    {
        SetBgColor(NGUITools.ParseColor(color));
    }

    protected virtual void SetBgColor(Color color)
    {
        _bg.color = color;
    }
}
