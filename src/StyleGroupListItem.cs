/*
 * Shows one pooled row for a group of taste profiles. Populate sums their quantities, names the
 * row after a profile's style and scales a bar by the group's share of researched customers. A
 * zero sum marks the item Available, which Release brings about by populating with null.
 */
using System.Collections.Generic;

using UnityEngine;
using Talbedex;
using MetaFiz;

public class StyleGroupListItem : IPoolable {
    const float kBarMaxWidth = 490;

    UILabel _nameLabel;
    UILabel _quantityLabel;
    UISprite _bar;

    List<MetaTasteProfileQuantityPair> _profiles = new List<MetaTasteProfileQuantityPair>();

    public StyleGroupListItem() {
        go = Utils.InstantiateGameObject( "Prefabs/Components/StyleGroupListItem" );
        _bar = go.transform.Find( "bar" ).GetComponent<UISprite>();
        _quantityLabel = go.transform.Find( "QuantityLabel" ).GetComponent<UILabel>();
        _nameLabel = go.transform.Find( "NameLabel" ).GetComponent<UILabel>();
    }

    public UIDraggablePanel Scrollview { get; set; }

    public GameObject go { get; private set; }
    public int NumSamplesInGroup { get; private set; }

    public void ParentTo( Transform parent ) { go.transform.parent = parent; }

    public void Populate( IEnumerable<MetaTasteProfileQuantityPair> tasteProfiles, int numCustomersResearched, Transform parent ) {
        NGUITools.SetActive( go, tasteProfiles != null );
        go.transform.parent = parent;

        NumSamplesInGroup = 0;
        if( tasteProfiles == null ) {
            return;
        }

        _profiles.Clear();
        bool requiresMatch = false;
        foreach( var tp in tasteProfiles ) {
            _profiles.Add( tp );
            // The name is taken while the running count is still zero, so it comes from the first
            // profile unless earlier ones add nothing.
            if( NumSamplesInGroup == 0 ) {
                _nameLabel.text = MetaTasteProfileManager.Instance.Get( tp.Id ).GetStyleName();
            }
            if( MetaTasteProfileManager.Instance.Get( tp.Id ).requiresStyleToMatch ) {
                requiresMatch = true;
            }
            NumSamplesInGroup += (int)tp.quantity;
        }

        if( requiresMatch ) {
            _nameLabel.text += " ONLY\n(Customer will refuse any other style)";
        }

        // The bar width is the share of researched customers times 490, so 3 of 10 gives 147.
        // Release passes null, which returns earlier, so its zero count never reaches this
        // division.
        _bar.transform.SetLocalScaleX( kBarMaxWidth *(NumSamplesInGroup / (float)numCustomersResearched) );
        _quantityLabel.text = string.Format("{0}", NumSamplesInGroup);
    }

    public void Update() {
        // Shown only when the row holds samples and the scroll view's object is active.
        NGUITools.SetActive( go, !Available && Scrollview.gameObject.active );
        if( Available ) {
            return;
        }
    }

    public bool Available { get { return NumSamplesInGroup == 0; } }

    public void Release() {
        Populate( null, 0, null );
        Update();
    }
}
