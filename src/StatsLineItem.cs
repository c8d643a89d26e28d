/*
 * Wraps one pooled stats row whose amount text comes from a supplied function. Init parents the
 * row and stores the function, and UpdateValue calls it. Release clears the function, which is
 * what makes the item report itself Available.
 */
using System;
using UnityEngine;
using Talbedex;
using MetaFiz;

public class StatsLineItem : IPoolable {
    GameObject _go;
    UILabel _nameLabel;
    UILabel _amountLabel;
    UISprite _bg;

    Func<string> _getValue;

    public StatsLineItem() {
        _go = Utils.InstantiateGameObject( "Prefabs/Components/StatsLineItem" );
        _nameLabel = _go.transform.Find( "NameLabel" ).GetComponent<UILabel>();
        _amountLabel = _go.transform.Find( "AmountLabel" ).GetComponent<UILabel>();
        _bg = _go.transform.Find( "bg" ).GetComponent<UISprite>();
    }

    public void Init( Transform parent, string name, Func<string> getValue, Color bgColor ) {
        if( _go != null ) {
            _go.transform.parent = parent;
        }
        _nameLabel.text = name;
        _getValue = getValue;
        _bg.color = bgColor;
    }

    /// <summary>
    /// Needs Init to have set the function first; after Release the field is null.
    /// </summary>
    public void UpdateValue() {
        _amountLabel.text = _getValue();
    }

    public void Release() {
        _getValue = null;
    }

    public bool Available {
        get { return _getValue == null; }
    }
}
