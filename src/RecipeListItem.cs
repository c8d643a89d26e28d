/*
 * Expandable pooled row for one recipe in the brew menu, with a favorite star, a VIEW, BUY or FILL
 * button, and a scrambled description for recipes not yet visible. Update rebuilds everything from
 * the bound recipe and the brew menu's viewed and filled rows, so Populate only stores the recipe.
 * The button first expands the row, then views, buys or fills the recipe. The row records itself
 * in the brew menu so the previously viewed row can refresh its label. A static ExpandedItem keeps
 * one row open at a time.
 */
using MetaFiz;
using Talbedex;
using UnityEngine;
using System.Text;
using System;

public class RecipeListItem : ExpandableListItem, IPoolable
{
	public MetaRecipe Recipe { get; protected set; }
	public UIDraggablePanel Scrollview { get; set; }
	
	public static RecipeListItem ExpandedItem { get; set; }

	public RecipeListItem()
	{
	}

	public UnityEngine.GameObject Button { get { return _button; } }

	public override bool Init (Transform parent, UITable parentTable)
	{
		bool newGO = base.Init(parent, parentTable);
		if (newGO)
		{
			UIEventListener.Get(_button).onClick += ButtonClicked;
			SetBgColor(NGUITools.ParseColor("dddddd"));

			// Only the button's z is kept; the star goes at a fixed x and y.
			Vector3 pos = Button.transform.localPosition;
			pos.x = 173f;
			pos.y = -196f;
			_iconBg.transform.localPosition = pos;

			_iconBg.color = Color.white;
			_iconBg.depth = 10;

			// A small collider pushed to z -4.5 lets the star take clicks ahead of the row's own
			// collider.
			BoxCollider c = NGUITools.AddWidgetCollider(_iconBg.gameObject);
			c.size = new Vector3(1.7f, 1.7f, 1f);
			c.center = new Vector3(0f, 0f, -4.5f);

			UIEventListener.Get(_iconBg.gameObject).onClick += StarClicked;
		}
		return newGO;
	}

	void StarClicked(GameObject go)
	{
		Recipe.favorited = !Recipe.favorited;
		// Flags the recipe manager that recipe data changed.
		MetaRecipeManager.Instance.Dirty = true;
		
		UpdateStar();
		Audio.Instance.PlaySfx("tick", Recipe.favorited ? -0.75f : -0.5f);
	}

	protected bool StarVisible
	{
		get
		{
			// The star shows only on expanded, unlocked recipes.
			return Expanded && !Recipe.Locked;
		}
	}

	public void Populate(MetaRecipe recipe)
	{
		Recipe = recipe;
	}
	
	#region ExpandableListItem
	
	protected override bool ButtonEnabled
	{
		get { return Expanded; }
	}
	
	protected override bool LockVisible
	{
		get { return false; }
	}
	
	public override Vector2 DimensionsExpanded
	{
		get { return new Vector2(Dimensions.x, Dimensions.y + Mathf.Max(Dimensions.y, _descriptionLabel.relativeSize.y * _descriptionLabelTransform.localScale.y) + 6.0f); }
	}
	
	public override void Update()
	{
		NGUITools.SetActive(go, Recipe != null && Scrollview.gameObject.active);
		
		if (Recipe == null) return;

		if (!Recipe.Visible)
		{
            // Hidden recipes get a placeholder name, and the special id gets its own fixed name.
            if (Recipe.id == MetaRecipeManager.kMaltyMagnateRecipeId)
            {
                _nameLabel.text = string.Format("Igor's Mystery Recipe");
            }
			else
			{
				_nameLabel.text = string.Format("Recipe #{0}", Recipe.id);
			}
			_statusLabel.text = string.Format("{0} of 3 Scraps", Recipe.numScraps);
			_priceLabel.text = string.Empty;
			// The scrambled text is built once per recipe id and kept by the manager for the
			// session, so it doesn't reshuffle on every Update.
			if (string.IsNullOrEmpty(MetaRecipeManager.Instance.GetSessionScrapDescription(Recipe.id)))
			{
				StringBuilder newDescSB = new StringBuilder();
				bool first = true;
				newDescSB.Append("[292929]You can't make out all the words:[-]\n");
				string[] originalDescWords = Recipe.GetDescriptionWithoutStyle().Split(' ');
				foreach (String s in originalDescWords)
				{
					if (!first)
					{
						newDescSB.Append(' ');
					}
					// Each word is kept when the random roll is below the scrap count and is
					// otherwise replaced by the same number of dashes, so "malt" becomes "----";
					// more scraps reveal more words.
					if (Utils.RandomRange(0, 2) < Recipe.numScraps)
					{
						newDescSB.Append(s);
					}
					else
					{
						newDescSB.Append('-', s.Length);
					}
					first = false;
				}
				MetaRecipeManager.Instance.SetSessionScrapDescription(Recipe.id, newDescSB.ToString());
			}
			_descriptionLabel.text = MetaRecipeManager.Instance.GetSessionScrapDescription(Recipe.id);
		}
		else
		{
			_nameLabel.text = Recipe.Name;
	        if (Recipe.Locked && Recipe.GetReward() != null)
            {
	            _priceLabel.text = Recipe.GetReward().GetPriceString();
	        }
	        else
	        {
	            _priceLabel.text = string.Empty;
	        }
			_descriptionLabel.text = Recipe.GetDescription();
			if (Recipe.Locked)
			{
				// Locked recipes show scrap progress while any scraps exist, and otherwise the
				// style name, as unlocked ones do.
				if (Recipe.numScraps > 0)
				{
					_statusLabel.text = string.Format("{0} of 3 Scraps", Recipe.numScraps);
				}
				else
				{
					_statusLabel.text = Recipe.GetStyle().Name;
				}
			}
			else
			{
				_statusLabel.text = Recipe.GetStyle().Name;
			}
		}

		Utils.ShrinkLabelToFit(_nameLabel);

	    string buttonLabel = "VIEW";

	    // Only the row being viewed can change its label: a locked, unfilled recipe shows BUY if
	    // visible and stays VIEW if hidden, and anything else shows FILL. Other rows say VIEW and
	    // are colored by lock state.
	    if (BrewMenu.Instance.RecipeListItemBeingViewed == this)
	    {
	        if (Recipe.Locked && BrewMenu.Instance.RecipeListItemFilled != this)
	        {
				if (Recipe.Visible)
				{
					buttonLabel = "BUY";
				}
	        }
	        else
	        {
	            buttonLabel = "FILL";
	        }
			SetBgColor("fff668");
	    }
	    else
	    {
        	if (Recipe.Locked)
			{
        		SetBgColor(NGUITools.ParseColor("dddddd"));
			}
			else
			{
				SetBgColor("a7e4bb");
			}
	    }

		_buttonLabel.text = buttonLabel;
		// FILL and VIEW get the smaller scale of 32; BUY gets 38.
		float scale = (_buttonLabel.text.Length > 3 ? 32.0f : 38.0f);
		_buttonLabelTransform.SetLocalScaleX(scale);
		_buttonLabelTransform.SetLocalScaleY(scale);
		UpdateExpandedVisualState();
	}
	
	protected override void OnClicked(GameObject g)
	{
		base.OnClicked(g);
		
		//Only allow expansion; the parent class handles this
		if (Expanded)
		{
			if (ExpandedItem != null)
			{
				ExpandedItem.SetExpanded(false);
			}

			ExpandedItem = this;
			Scrollview.ScrollToItemY(go, DimensionsExpanded.y + _parentTable.padding.y);
		}
		else
		{
			ExpandedItem = null;
		}
	}
	
	protected override void UpdateExpandedVisualState()
	{
		// Star visibility follows the expanded and lock state on every visual refresh.
		UpdateStar();
		
		base.UpdateExpandedVisualState();
	}
	
	protected override void UpdateCollider()
	{
		BoxCollider collider = NGUITools.AddWidgetColliderFiltered(go, _parentTable.tagToSkip);
		
		Vector3 center = collider.center;
		center.z = -1.0f;
		collider.center = center;
		
		Vector3 size = collider.size;
		size.y += 6f;
		collider.size = size;
	}
	
	void UpdateStar()
	{
		_iconBg.gameObject.active = StarVisible;
		if (_iconBg.gameObject.active)
		{
			_iconBg.spriteName = Recipe.favorited ? "star_filled" : "star_blank";
			_iconBg.transform.localScale = new Vector3(40f, 40f, 1f);
		}
	}
	#endregion

    private void ButtonClicked(GameObject g)
    {
        // Pressing the button on a row that isn't the open one first expands it, as a row click
        // would.
        if (ExpandedItem != this)
        {
            OnClicked(null);
        }

        if (BrewMenu.Instance.RecipeListItemBeingViewed == this && Recipe.Visible)
        {
			if (Recipe.Locked)
			{
				if (Recipe.GetReward() != null)
				{
					// After purchase, the row refreshes, the recipe is viewed and this row becomes
					// the viewed one; the old viewed row then refreshes so its button label
					// reverts.
					MetaRewardManager.Instance.GetReward(Recipe.GetReward(), () =>
					{
                        Update();
                        BrewMenu.Instance.ViewRecipe(Recipe);
                        RecipeListItem oldItem = BrewMenu.Instance.RecipeListItemBeingViewed;
                        BrewMenu.Instance.RecipeListItemBeingViewed = this;
                        if (oldItem != null) oldItem.Update();
					}, null);
				}
			}
            else if (Recipe.id == MetaRecipeManager.kFizRecipeId) //Fiz
            {
                // The Fiz recipe can't be filled automatically, so a modal tells the player to
                // place ingredients by hand and destroys itself on hide.
                ModalBase mb = new ModalBase();
                mb.DisableGameClockOnShow = true;
                mb.PrefabGo.name = "CantFillFizModal";
                mb.DestroyOnHide = true;
                mb.SetDimensions(780, 320);
                    
                mb.AddButton("Okay", delegate
                {
                    mb.Hide();
                });
                    
                mb.SetText("Cannot Fill", "You must manually place ingredients for Fiz.\n\nPlease drag and drop items from the Ingredients tab to fill the Recipe.");
                mb.Show();
            }
			else if (BrewMenu.Instance.RecipeListItemFilled == this)
			{
		        BrewMenu.Instance.FillRecipe(Recipe);
                BrewMenu.Instance.RecipeListItemFilled = this;
			}
            else
            {
    	        BrewMenu.Instance.FillRecipe(Recipe);
                BrewMenu.Instance.RecipeListItemFilled = this;
            }
        }
        else
        {
            // A click on a row that isn't being viewed, or whose recipe is still hidden, only
            // views it.
            BrewMenu.Instance.ViewRecipe(Recipe);

            if ((Recipe.id == MetaRecipeManager.kMaltyMagnateRecipeId) && (!Recipe.Visible))
            {
                MetaTipManager.Instance.ShowTip("maltyMagnateViewed");
            }

            RecipeListItem oldItem = BrewMenu.Instance.RecipeListItemBeingViewed;
            BrewMenu.Instance.RecipeListItemBeingViewed = this;
            if (oldItem != null) oldItem.Update();
        }
        
        // This row refreshes last so its label reflects the new viewed or filled state.
        Update();

        // Either the view or the fill tutorial step advances on any button press here.
        if (TutorialManager.Instance.SessionTutorialStep == ETutorialStep.RecipeFill ||
			TutorialManager.Instance.SessionTutorialStep == ETutorialStep.RecipeView)
        {
            TutorialManager.Instance.Advance();
        }
    }
	
	#region IPoolable
	
	public bool Available
	{
		get { return Recipe == null; }
	}

	public void Release()
	{
		// Clearing the recipe and then running Update hides the row and marks it free.
		Populate(null);
		Update();
	}
	
	#endregion
}
