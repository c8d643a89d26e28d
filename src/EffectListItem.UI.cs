/*
 * Shows a single effect's description as a compact row in a pooled list. Init resizes and moves
 * the icon and name label once. Populate stores the effect and sets its icon. Update refreshes the
 * name and collider and hides the row when no effect is set. Release clears the effect and hides
 * the row so it can be reused.
 */
using UnityEngine;
using Talbedex;
using MetaFiz;

public class EffectListItem : ExpandableListItem, IPoolable
{
	public EffectListItem()
	{
	}
	
	public MetaEffect Effect
	{
		get;
		protected set;
	}
	public UIDraggablePanel Scrollview
	{
		get;
		set;
	}
	public override bool Init(Transform parent, UITable parentTable)
	{
		bool ret = base.Init(parent, parentTable);
		if(ret)
		{
			// The icon and its background are both placed at x = -256 + 88 = -168.
			_icon.transform.SetLocalPositionX(-256+88);
			_iconBg.transform.SetLocalPositionX(-256+88);
			_icon.transform.SetLocalPositionY(-37);
			_iconBg.transform.SetLocalPositionY(-37);
			
			Vector3 scale = new Vector3(26, 26, 1);
			_nameLabel.transform.localScale = scale;
			// Setting originalScale as well means later shrink-to-fit works from 26 rather than
			// from the prefab's scale.
			_nameLabel.originalScale = scale;
			_nameLabel.transform.SetLocalPositionY(-34);
			_nameLabel.lineWidth = 240;
			_iconBg.color = Color.white;
		}
		return ret;
	}		
	
	public void Populate(MetaEffect effect)
	{
		Effect = effect;
		
		if(Effect == null)
			return;
		
		// When spriteName is empty the icon is left unchanged, so a reused item keeps its previous
		// sprite.
		if(!string.IsNullOrEmpty(effect.spriteName))
		{
			_icon.spriteName = effect.spriteName;
			_icon.ScaleAbsolute(2);
		}
	}

	protected override bool ButtonEnabled
	{
		get
		{
			return false;
		}
	}
	
	protected override Vector2 Dimensions 
	{ 
		get 
		{
			if(_dimensions == Vector2.zero)
			{
				_dimensions = new Vector2(336, 74);
			}
			return _dimensions;
		} 
	}
	public override Vector2 DimensionsExpanded 
	{ 
		get 
		{ 
			// Unlike the other list items, no minimum height is applied to the description here.
			return new Vector2(Dimensions.x, Dimensions.y + (_descriptionLabel.relativeSize.y * _descriptionLabel.transform.localScale.y) + 6); 
		} 
	}

	public override void Update ()
	{
		NGUITools.SetActive(go, Effect != null);
		if(Effect == null)
		{
			return;
		}
		
		_nameLabel.text = Effect.description;
		Utils.ShrinkLabelToFit(_nameLabel, 2);
		
		_priceLabel.text = string.Empty;
		
		UpdateExpandedVisualState();
		// The collider is resized on every Update, which requires a BoxCollider on the item's
		// GameObject.
		BoxCollider bc = go.GetComponent<BoxCollider>();
		bc.size = new Vector3(340, 80, 0);
		bc.center = new Vector3(-35, -40, -1);
	}

	/// <summary>
	/// Clicks are ignored, so this row never toggles its expansion.
	/// </summary>
	protected override void OnClicked (GameObject g)
	{
	}
	
	public bool Available
	{
		get 
		{
			return Effect == null;
		}
	}
	public void Release()
	{
		Populate(null);
		Update();
	}
}
