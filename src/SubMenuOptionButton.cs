/*
 * A pooled menu option button that builds its prefab on the first Init, reuses it after that, and
 * routes clicks through a replaceable delegate. Release clears the delegate and label, then hides
 * and unparents the object, which makes Available true again.
 */
using UnityEngine;
using Talbedex;

public class SubMenuOptionButton : IPoolable {
    protected UILabel _label;

    UIEventListener.VoidDelegate _onClicked;
    protected UISlicedSprite _bg;
    protected UIButtonColor _buttonColor;

    protected bool _inited = false;

    protected Transform _parent;

    public SubMenuOptionButton() {
    }

    public GameObject PrefabGo { get; protected set; }

    /// <summary>
    /// Returns true only on the call that creates the prefab; later calls reparent the existing
    /// object and return false.
    /// </summary>
    public virtual bool Init( Transform parent ) {
        _parent = parent;

        if( _inited ) {
            PrefabGo.transform.parent = _parent;
            return false;
        }

        PrefabGo = Utils.InstantiateGameObject( "Prefabs/Components/SubMenuOption", parent );
        _buttonColor = PrefabGo.GetComponent<UIButtonColor>();
        _label = PrefabGo.transform.Find( "label" ).GetComponent<UILabel>();
        _bg = PrefabGo.transform.Find( "bg" ).GetComponent<UISlicedSprite>();
        // The listener is bound once to onClicked, which calls whatever delegate is set at click
        // time, so SetOnClicked can swap handlers without rebinding.
        UIEventListener.Get( PrefabGo ).onClick += onClicked;

        _inited = true;

        return true;
    }

    public void Populate( string text, UIEventListener.VoidDelegate del ) {
        PrefabGo.transform.parent = _parent;
        _label.text = text;
        SetOnClicked( del );
    }

    public void SetColor( string hex ) {
        _bg.color = NGUITools.ParseColor( hex );
        _buttonColor.defaultColor = _bg.color;
    }

    public void SetOnClicked( UIEventListener.VoidDelegate del ) {
        _onClicked = del;
    }

    public void onClicked( GameObject go ) {
        if( _onClicked != null ) {
            _onClicked( go );
        }
    }

    public virtual void Release() {
        _onClicked = null;
        _label.text = string.Empty;
        NGUITools.SetActive( PrefabGo, false );
        PrefabGo.transform.parent = null;
    }

    /// <summary>
    /// Populating with empty text and a null delegate also leaves the button Available.
    /// </summary>
    public bool Available { get { return _label.text == string.Empty && _onClicked == null; } }
}
