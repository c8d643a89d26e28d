/*
 * Shows one challenge as a row in a pooled, expandable list. Init moves the shared widgets into
 * this row's layout once. Populate stores the challenge, picks its icon and sets whether the row
 * starts expanded. Update rebuilds the name, description, status, colour and lock sprite from the
 * challenge on each call and hides the row when there is nothing to show. Release clears the
 * challenge and runs Update, which hides the row and frees it for reuse.
 */
using UnityEngine;
using Talbedex;
using MetaFiz;
using System.Linq;
using System.Text;

public class ChallengeListItem : ExpandableListItem, IPoolable
{
	UIPanel _clipPanel;
	public ChallengeListItem()
	{
	}
	
	public MetaChallenge Challenge
	{
		get;
		protected set;
	}
	public UIDraggablePanel Scrollview
	{
		get;
		set;
	}
	public static ChallengeListItem ExpandedItem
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
			_nameLabel.lineWidth = 546;
			_descriptionLabel.lineWidth = 764;
			_button.transform.SetLocalPositionX(688);
			// The icon background is destroyed and the field nulled, so no later code in this
			// class may touch _iconBg.
			Object.Destroy(_iconBg.gameObject);
			_iconBg = null;
			
			_lock.transform.SetLocalPositionX(706);
			_nameLabel.transform.SetLocalPositionX(-120);
			_descriptionLabel.transform.SetLocalPositionX(-190);
			_priceLabel.transform.SetLocalPositionX(717.5f);
			_statusLabel.transform.SetLocalPositionX(680);
			_statusLabel.transform.SetLocalPositionY(-40);	
		}
		return ret;
	}
	
	
	public void Populate(MetaChallenge challenge)
	{
		Challenge = challenge;
		_icon.ScaleAbsolute(2);
		if(Challenge == null)
		{
			this.Expanded = false;
			return;
		}
		if(challenge.category == EChallengeCategory.Ultimate)
		{
			_icon.spriteName = "trophy";
		}
		else if(challenge.category == EChallengeCategory.Progression)
		{
			_icon.spriteName = "recipe";
		}
		else
		{
			_icon.spriteName = "brew";
			_icon.transform.SetLocalPositionX(-174);
		}
		_icon.ScaleAbsolute(2);
	
		// The row starts expanded if the challenge is recommended, or if it is both
		// expandedByDefault and still locked. For example, a completed challenge with
		// expandedByDefault starts collapsed.
		this.Expanded = (challenge.recommended || (challenge.expandedByDefault && challenge.Locked));
	}
	
	protected override bool ButtonEnabled
	{
		get
		{
			return false;
		}
	}
	
	protected override bool LockVisible
	{
		get
		{
			return true;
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
			// The expanded height adds the scaled description height, with a floor of 54, plus 6.
			// For example, a description 40 units high gives 80 + 54 + 6 = 140.
			return new Vector2(Dimensions.x, Dimensions.y + Mathf.Max((_descriptionLabel.relativeSize.y * _descriptionLabelTransform.localScale.y), 54) + 6); 
		} 
	}
	public override void Update ()
	{
		// The row is shown only for a non-null, Visible challenge. Otherwise it returns before any
		// label is touched, so the labels keep their last text.
		NGUITools.SetActive(go, Challenge != null && Challenge.Visible);
		if(Challenge == null || !Challenge.Visible)
		{
			return;
		}
		
		_nameLabel.text = Challenge.secret ? "Secret Challenge" : Challenge.Name;
		Utils.ShrinkLabelToFit(_nameLabel);
		StringBuilder sb = new StringBuilder();
		MetaChallengeSale cs = Challenge as MetaChallengeSale;
		// An id of -1 means no specific marketplace. Any other id replaces the "[market]"
		// placeholder with that marketplace's name.
		if(cs != null && cs.atSpecificMarketplaceId != -1)
		{
			sb.Append(cs.GetDescription().Replace("[market]", MetaMarketplaceManager.Instance.Get(cs.atSpecificMarketplaceId).Name));
		}
		else
		{
			sb.Append(Challenge.GetDescription());
		}
		if(string.IsNullOrEmpty(Challenge.GetRewardDescription()))
		{
			sb.AppendFormat("\n[fcff85]No Reward.[-]");
		}
		else
		{
			sb.AppendFormat("\n[fcff85]Reward:[-][262626] {0}[-]", Challenge.GetRewardDescription());
		}
		_descriptionLabel.text = sb.ToString();
		_priceLabel.text = string.Empty;
		UpdateExpandedVisualState();
		
		// Every locked challenge, recommended or not, gets the lock sprite. Any unlocked challenge
		// is shown as completed with a check.
		if(Challenge.Locked)
		{
			_statusLabel.text = Challenge.recommended ? string.Format("Recommended {0} Challenge", Challenge.category) : string.Format("Locked {0} Challenge", Challenge.category);
			SetBgColor(Challenge.recommended ? "fff668" : "a9bdaf");
			_lock.spriteName = "lock";
			_lock.ScaleAbsolute(1);
		}
		else
		{
			_statusLabel.text = string.Format("Completed {0} Challenge", Challenge.category);
			SetBgColor("79bd8f");
			_lock.spriteName = "check";
			_lock.ScaleAbsolute(1);
		}
	}
	
	protected override void OnClicked (GameObject g)
	{
		base.OnClicked (g);
		
		if(Expanded)
		{
			// After expanding, the panel scrolls to this row, allowing for its expanded height
			// plus the table's vertical padding.
			Scrollview.ScrollToItemY(go, DimensionsExpanded.y + _parentTable.padding.y);
		}
		else
		{
		}
	}
	
	protected override void UpdateExpandedVisualState ()
	{
		if(Expanded)
		{
			_bg2.transform.SetLocalScaleX(862);
		}
		base.UpdateExpandedVisualState ();
	}

	void ButtonClicked(GameObject g)
	{
	}
	
	public bool Available
	{
		get 
		{
			// A pooled item is free when no challenge is assigned.
			return Challenge == null;
		}
	}
	public void Release()
	{
		// Populate(null) clears the challenge and collapses the row, and Update then deactivates
		// its GameObject.
		Populate(null);
		Update();
	}
}
