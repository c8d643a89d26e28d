/*
 * Lists the ingredients a recipe lacks and offers to buy the purchasable ones for a single
 * soft-cash total, then fills the recipe in the brew menu. Populate must run before the buy step,
 * because it stores the missing set and recipe that GetTotalPrice and BuyClicked read later. It
 * also fills the list from a pool of rows, which Hide releases. Items that fail CanBePurchased are
 * still listed but are never priced or bought.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Talbedex;
using MetaFiz;

public class PurchaseIngredientsModal : Talbedex.ModalBase
{
	private GameObject _subPrefabGo;
	private UIDraggablePanel _dragPanel;
	private UITable _itemsTable;
	private GameObject _buyButton;

	private InstancePool<PurchaseIngredientListItem> _itemPool = new InstancePool<PurchaseIngredientListItem>();
	private Dictionary<MetaItem, int> _missingIngredients = new Dictionary<MetaItem, int>();
	private MetaRecipe _recipe;

	public static PurchaseIngredientsModal Instance { get { return Singleton<PurchaseIngredientsModal>.Instance; } }

	public override void Init()
	{
		base.Init();
		SetDimensions(800, 560);

		_subPrefabGo = Utils.InstantiateGameObject("Prefabs/Modals/PurchaseIngredientsModalContents", PrefabGo.transform);
		_dragPanel = _subPrefabGo.transform.Find("IngredientsScrollview").GetComponent<UIDraggablePanel>();
		_itemsTable = _subPrefabGo.transform.Find("IngredientsScrollview/UITable").GetComponent<UITable>();

		_buyButton = AddButton("Buy", BuyClicked);
		AddButton("Cancel", delegate(GameObject go) {
			Hide();
		});

		// The modal is kept between showings so its pool and sub-prefab are reused, and the game
		// clock is stopped while it is open.
		DestroyOnHide = false;
		DisableGameClockOnShow = true;
	}

	public void Populate(Dictionary<MetaItem, int> missingIngredients, MetaRecipe recipe)
	{
		_missingIngredients = missingIngredients;
		_recipe = recipe;

		// Rows from the previous call go back to the pool first, so repeated calls reuse rows
		// instead of stacking them.
		_itemPool.ReleaseAll();
		foreach (var pair in missingIngredients) {
			var listItem = _itemPool.GetItem();
			listItem.Init(_itemsTable.transform, _itemsTable);
			listItem.ParentTo(_itemsTable.transform, _itemsTable);
			listItem.Scrollview = _dragPanel;
			listItem.Populate(pair.Key, pair.Value);
			listItem.Update();
			// The id is zero-padded, so ids 7 and 12 become 0007 and 0012 and their names compare
			// in numeric order.
			listItem.go.name = string.Format("PurchaseIngredientListItem{0:D4}", pair.Key.id);
		}
		_itemsTable.Reposition();
		_dragPanel.ResetPositionAlt();

		string message = string.Format("You don't own all of the ingredients for {0}.  Buy the missing ones for [ffffff]`[-]{1}?", recipe.Name, GetTotalPrice());
		// The appended note appears when at least one listed item has no purchase route, since the
		// quoted price leaves those items out.
		if (missingIngredients.Keys.Any(x => !CanBePurchased(x))) {
			message += "\n\nSome of them can't be bought here.";
		}
		SetText("Purchase Ingredients", message);
	}

	public void HighlightPurchaseButton()
	{
		Spotlight.Instance.Highlight(_buyButton, true, false);
	}

	public override void Hide(EAnimationStyle style = EAnimationStyle.Default)
	{
		base.Hide(style);
		_itemPool.ReleaseAll();
	}

	private bool CanBePurchased(MetaItem item)
	{
		// Both conditions are required because the pricing and purchase-count code read the item's
		// reward without a null check.
		return item.canPurchasedFromBrewMenu && item.GetReward() != null;
	}

	/// <summary>
	/// For example, a reward granting 5 of the item with 12 needed gives ceil(12/5) = 3 purchases.
	/// If the item is not listed in the reward, each purchase counts as 1. The Max keeps a zero or
	/// negative quantity from dividing by zero.
	/// </summary>
	private int GetNumPurchases(MetaItem item, int quantity)
	{
		MetaReward reward = item.GetReward();
		int index = Array.IndexOf(reward.metaItemIds, item.id);
		int perPurchase = index >= 0 && reward.metaItemQuantities.Length > index ? reward.metaItemQuantities[index] : 1;
		return Mathf.CeilToInt((float)quantity / Mathf.Max(1, perPurchase));
	}

	private int GetTotalPrice()
	{
		int total = 0;
		foreach (var pair in _missingIngredients.Where(x => CanBePurchased(x.Key))) {
			total += pair.Key.GetReward().softPrice * GetNumPurchases(pair.Key, pair.Value);
		}
		return total;
	}

	private void BuyClicked(GameObject go)
	{
		// The whole total is checked up front, so either every purchase is made or none is.
		if (FizMain.User.softCash < GetTotalPrice()) {
			InsufficientFundsModal.Instance.Show("You don't have enough coins to buy these ingredients!  Please try again once you have more funds.");
			return;
		}

		var purchases = new List<int>();
		foreach (var pair in _missingIngredients.Where(x => CanBePurchased(x.Key))) {
			for (int i = GetNumPurchases(pair.Key, pair.Value); i > 0; i--) {
				purchases.Add(pair.Key.rewardId);
			}
		}

		for (int i = 0; i < purchases.Count; i++) {
			// only the last purchase may warn about low funds
			MetaRewardManager.Instance.skipLowFundsOnNextGetReward = i < purchases.Count - 1;
			MetaRewardManager.Instance.GetReward(purchases[i], null, null);
		}

		// Every purchase is requested before the brew menu is asked to fill the recipe.
		MetaRecipe recipe = _recipe;
		Hide();
		BrewMenu.Instance.FillRecipe(recipe);

		// The tutorial moves on only when it is waiting on this Buy button.
		if (TutorialManager.Instance.SessionTutorialStep == ETutorialStep.ClickPurchaseIngredientsBuy) {
			TutorialManager.Instance.Advance();
		}
	}
}
