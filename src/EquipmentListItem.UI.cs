/*
 * Shows one piece of equipment as an always-expanded row with a BUY or USE button. Populate tints
 * the background by workstation type and swaps in the equipment's icon prefab. Update refreshes
 * the name, status, description, price and button text, then shows or hides the button and lock.
 * ButtonClicked either buys through the reward manager and then equips, or equips directly. Both
 * paths ask EquipmentMenu to refresh its list items.
 */
using UnityEngine;
using Talbedex;
using MetaFiz;
using System.Linq;
using System.Text;

public class EquipmentListItem : ExpandableListItem, IPoolable
{
	private GameObject _iconPrefab;
	public EquipmentListItem()
	{
	}
	
	public MetaEquipment Equipment
	{
		get;
		protected set;
	}
	public UIDraggablePanel Scrollview
	{
		get;
		set;
	}
	
	public static EquipmentListItem ExpandedItem
	{
		get;
		set;
	}
	public override bool Init(Transform parent, UITable parentTable)
	{
		bool ret = base.Init(parent, parentTable);
		if(ret)
		{
			UIEventListener.Get(_button).onClick += ButtonClicked;
			_nameLabel.lineWidth = 620;
			_descriptionLabel.lineWidth = 620;
			_button.transform.SetLocalPositionX(688);
			// The built-in icon sprite is hidden because Populate instantiates a prefab icon at
			// _iconBg's position instead.
			_icon.enabled = false;
			
			_iconBg.color = new Color(1, 1, 1, 0.5f);
			_iconBg.transform.localPosition = new Vector3(-120, -84, 0);
			_iconBg.transform.localScale = new Vector3(160, 160, 1);
			_lock.transform.SetLocalPositionX(688);
			_lock.transform.SetLocalPositionY(-120);
			_nameLabel.transform.SetLocalPositionX(-20);
			_descriptionLabel.transform.SetLocalPositionX(-20);
			_bg2.transform.SetLocalPositionX(-36);
			_priceLabel.transform.SetLocalPositionX(717.5f);
			_statusLabel.transform.SetLocalPositionX(717.5f);
			_descriptionLabel.truncationType = UILabel.Truncation.ShrinkToFit;
			_descriptionLabel.originalScale = new Vector3(26, 26, 1);
			// The row starts expanded, and the SetExpanded override keeps it that way.
			Expanded = true;
		}
		return ret;
	}
	
	public void Populate(MetaEquipment equipment)
	{
		Equipment = equipment;
		if(Equipment == null)
		{
			return;
		}
		
		// Workstation types not listed in the switch keep the white background.
		string colorHex = "ffffff";
		switch(Equipment.type)
		{
			case EWorkStation.Cleaning:
				colorHex = "2FCAD8";
				break;
			case EWorkStation.Mashing:
				colorHex = "fff53f";
				break;
			case EWorkStation.Boiling:
				colorHex = "D45354";
				break;
			case EWorkStation.Fermenting:
				colorHex = "A9DC3A";
				break;
			case EWorkStation.Packaging:
				colorHex = "f79f5a";
				break;
		}
		SetBgColor(NGUITools.ParseColor(colorHex));
	
		// A reused item destroys its old icon prefab first, so only one icon exists per row.
		if(_iconPrefab != null)
		{
			Object.Destroy(_iconPrefab);
		}
		
		_iconPrefab = Utils.InstantiateGameObject(string.Format("Prefabs/Icons/Equipment/{0}", Equipment.iconPrefabName), _iconBg.transform.parent);
		_iconPrefab.transform.localPosition = _iconBg.transform.localPosition;
		foreach(UISprite s in _iconPrefab.GetComponentsInChildren<UISprite>())
		{
			// Every sprite in the prefab is raised 15 depth levels so it draws above the row's
			// background sprites.
			s.depth += 15;
		}
		
		// The base method is called directly because this class's override does nothing.
		base.UpdateExpandedVisualState();
		_bg2.transform.SetLocalScaleX(773);
	}

	protected override bool ButtonEnabled
	{
		get
		{
			// Equipment already in the player's list never shows a button. Otherwise the row must
			// be expanded, and the equipment either unlocked or locked with its required equipment
			// owned. A locked item missing its requirement therefore gets no button and shows the
			// lock.
			if(FizMain.User.equipment.Contains(Equipment.id))
			{
				return false;
			}
			return Expanded && (!Equipment.Locked || Equipment.PlayerHasRequiredEquipment());
		}
	}
	
	protected override bool LockVisible
	{
		get
		{
			return Equipment.Locked && !ButtonEnabled;
		}
	}
	
	protected override Vector2 Dimensions 
	{ 
		get 
		{
			if(_dimensions == Vector2.zero)
			{
				_dimensions = new Vector2(940, 80);
			}
			return _dimensions;
		} 
	}
	public override Vector2 DimensionsExpanded 
	{ 
		get 
		{ 
			// The description area is at least 82 high, giving an expanded height of at least 80 +
			// 82 + 6 = 168.
			return new Vector2(Dimensions.x, Dimensions.y + Mathf.Max((_descriptionLabel.relativeSize.y * _descriptionLabelTransform.localScale.y), 82) + 6); 
		} 
	}
	
	public override void Update ()
	{
		NGUITools.SetActive(go, Equipment != null && Equipment.Visible);
		if(Equipment == null || !Equipment.Visible)
		{
			return;
		}
		
		_nameLabel.text = Equipment.Name;
		_statusLabel.text = Equipment.Locked ? "To Purchase" : string.Empty;
		
		MetaEffect passive = MetaEffectManager.Instance.Get(Equipment.effectId);
		StringBuilder sb = new StringBuilder();
		if(!Equipment.PlayerHasRequiredEquipment())
		{
			// A missing requirement replaces the "To Purchase" status text set just above.
			_statusLabel.text = string.Format("Requires {0}", MetaEquipmentManager.Instance.Get(Equipment.requiredEquipmentId).Name);
		}
		sb.Append(Equipment.description);
		if(passive != null)
		{
			sb.AppendFormat("\n{0}", passive.description);
		}
		_descriptionLabel.text = sb.ToString();
		
		// These listed ids get a smaller description scale of 21. All others get 26.
		if(Equipment.id == 4 || Equipment.id == 6 || Equipment.id == 14 || Equipment.id == 21 || Equipment.id == 52 || Equipment.id == 54 || Equipment.id == 53)
		{
			_descriptionLabelTransform.localScale = new Vector3(21,21,1);
		}
		else
		{
			_descriptionLabelTransform.localScale = new Vector3(26,26,1);
		}
		// The in-use check comes before Locked, so owned equipment always shows "IN USE" and stays
		// expanded.
		if(FizMain.User.equipment.Contains(Equipment.id))
		{
			_priceLabel.text = "IN USE";
			SetExpanded(true);
		}
		else if(Equipment.Locked)
		{
			_priceLabel.text = Equipment.GetReward().GetPriceString();
			_buttonLabel.text = "BUY";
		}
		else
		{
			_priceLabel.text = string.Empty;
			_buttonLabel.text = "USE";
		}
		// Button and lock visibility are set last, after the checks they depend on have been
		// refreshed.
		NGUITools.SetActive(_button, ButtonEnabled);
		NGUITools.SetActive(_lock.gameObject, LockVisible);
	}
	
	public override bool SetExpanded (bool expanded)
	{
		//no collapsing
		return base.SetExpanded(true);
	}

	protected override void OnClicked (GameObject g)
	{
	}
	
	protected override void UpdateExpandedVisualState ()
	{
	}

	void ButtonClicked(GameObject g)
	{
		if(Equipment.Locked)
		{
			// A locked item whose required equipment is missing does nothing when clicked.
			if(Equipment.PlayerHasRequiredEquipment())
			{
				// The callback runs after the reward is granted. It equips the item, refreshes the
				// menu and re-evaluates misc challenges, which the direct-use path does not do.
				MetaRewardManager.Instance.GetReward(Equipment.GetReward(),
					()=>{
						FizMain.User.UseEquipment(Equipment);
						MenuBaseSingleton<EquipmentMenu>.Instance.UpdateListItems();
						MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeMisc>(FizMain.User);
					});
			}
		}
		else
		{
			FizMain.User.UseEquipment(Equipment);
			MenuBaseSingleton<EquipmentMenu>.Instance.UpdateListItems();
		}
	}
	
	public bool Available
	{
		get 
		{
			return Equipment == null;
		}
	}
	public void Release()
	{
		Populate(null);
		Update();
	}
}
