/*
 * Runs the marketplace screen: a left-hand list of marketplaces, three tabs (main, customers,
 * competition) describing the selected one, and buttons for research, past sales and selling. Init
 * must run first, because every other method uses the child objects and click handlers it sets up.
 * Show opens the main tab and hooks Update onto the per-frame event, and Hide removes it. Update
 * rebuilds the list through PopulateMarketplaces whenever updateList is set, keeps the countdown
 * labels current, and refreshes the main figures. SelectItem refills the customer and competitor
 * panels from the chosen marketplace's research data, and TermsOfSaleMenu.Instance.Batch decides
 * which of two left-hand tables the list goes into.
 */
using UnityEngine;
using System.Collections.Generic;
using Talbedex;
using System.Linq;
using MetaFiz;
using System;

public class MarketplaceMenu : MenuBaseSingleton<MarketplaceMenu>
{
	/// <summary>
	/// Entries of the left-hand list; PopulateMarketplaces releases them all and draws them again
	/// on each rebuild, and lookups by marketplace search this pool with a predicate.
	/// </summary>
	InstancePool<MarketplaceListItem> _marketplaceListItemPool = new InstancePool<MarketplaceListItem>();
	/// <summary>
	/// Holds the list when no batch is preselected for sale; _marketplacesTableSmall holds it when
	/// TermsOfSaleMenu has a batch and the batch info panel is shown.
	/// </summary>
	UITable _marketplacesTable;
	UITable _marketplacesTableSmall;
	GameObject _batchInfo;
	UILabel _batchNameLabel;
	UILabel _batchInfoLabel;
	GameObject _detailsButton;
	GameObject _leftSide;
	UIDraggablePanel _scrollviewLeft;
	UIDraggablePanel _scrollviewLeftSmall;

	/// <summary>
	/// Competitor rows, released and refilled on every SelectItem.
	/// </summary>
	InstancePool<MarketplaceCompetitorListItem> _competitorListItemPool = new InstancePool<MarketplaceCompetitorListItem>();
	UIDraggablePanel _customersScrollview;
	UIDraggablePanel _competitionScrollview;


	/// <summary>
	/// The expanded list entry. Update clears it when its Marketplace becomes null, and
	/// PopulateMarketplaces always sets it again when any marketplace is listed.
	/// </summary>
	public MarketplaceListItem SelectedItem { get; private set; }
	GameObject _researchButton;
	UILabel _researchButtonLabel;
	UISprite _researchButtonSprite;
	GameObject _pastSalesButton;
	UILabel _pastSalesButtonLabel;
	UISprite _pastSalesButtonSprite;

	UITable _profilesTable;
	UITable _competitorsTable;

	UILabel _customersPerMonthLabel;
	UILabel _shelfSpaceAvailableLabel;
	UILabel _stockFeeLabel;
	UILabel _commissionLabel;
	UILabel _budgetLowLabel;
	UILabel _budgetAverageLabel;
	UILabel _budgetHighLabel;
	UILabel _thirstLowLabel;
	UILabel _thirstAverageLabel;
	UILabel _thirstHighLabel;

	/// <summary>
	/// Customer style groups, one per style id with at least one taste profile, rebuilt on every
	/// SelectItem.
	/// </summary>
	InstancePool<StyleGroupListItem> _styleGroupListItemPool = new InstancePool<StyleGroupListItem>();

	GameObject _leftPane;
	GameObject _mainTabContainer;
	GameObject _customersTabContainer;
	GameObject _competitionTabContainer;

	GameObject _mainTab;
	UILabel _mainTabLabel;
	GameObject _customersTab;
	UILabel _customersTabLabel;
	GameObject _competitionTab;
	UILabel _competitionTabLabel;

	UILabel _customersNotYetResearchedLabel;
	UILabel _competitionNumCompetitorsLabel;
	UILabel _competitionRestockLabel;
	UILabel _mainOpenLabel;

	/// <summary>
	/// True while a delayed UpdateUnitsSoldAndTotalProfit is queued, so Update queues at most one
	/// at a time; that method clears it when it runs.
	/// </summary>
	bool _updatingUnitsSoldAndTotalProfit;
	UILabel _unitsSoldAmountLabel;
	UILabel _totalProfitAmountLabel;

	Color _grayColor;

	/// <summary>
	/// Keyed by the tab GameObject that TabClicked receives, so one handler serves all three tabs.
	/// </summary>
	Dictionary<GameObject, GameObject> _tabContainersByTab = new Dictionary<GameObject, GameObject>();
	Dictionary<GameObject, UILabel> _tabLabelsByTab = new Dictionary<GameObject, UILabel>();
	/// <summary>
	/// Reused buckets of taste profiles keyed by style id. SelectItem clears the lists but never
	/// removes keys, so styles from earlier marketplaces stay as empty lists and are skipped.
	/// </summary>
	Dictionary<int, List<MetaTasteProfileQuantityPair>> _tasteProfileQuantityPairListsByMetaStyleId = new Dictionary<int, List<MetaTasteProfileQuantityPair>>();

	public override string PrefabPath { get { return "MarketplaceMenu"; } }

	/// <summary>
	/// When true, the next Update rebuilds the list and resets it to false; it starts true and Hide
	/// sets it again, so each showing begins with a fresh list.
	/// </summary>
	public bool updateList = true;
	/// <summary>
	/// Drags all four scroll views back to their origin without animation.
	/// </summary>
	public void ResetScrollviewPositions()
	{
		_scrollviewLeft.SetDragAmountAlt(0, 0, false);
		_scrollviewLeftSmall.SetDragAmountAlt(0, 0, false);
		_competitionScrollview.SetDragAmountAlt(0, 0, false);
		_customersScrollview.SetDragAmountAlt(0, 0, false);
	}

	Transform _bgTransform;
	/// <summary>
	/// Every lookup below expects the named child to exist in the prefab. Dictionary.Add throws on
	/// a repeated key, so Init must not run twice on the same instance.
	/// </summary>
	public override void Init()
	{
		base.Init();

		_bgTransform = PrefabGo.transform.Find("bg");
		_mainTab = PrefabGo.transform.Find("LeftTab").gameObject;
		_mainTabContainer = PrefabGo.transform.Find("MainTabContainer").gameObject;
		_mainOpenLabel = _mainTabContainer.transform.Find("OpenLabel").GetComponent<UILabel>();
		_customersTab = PrefabGo.transform.Find("MiddleTab").gameObject;
		_customersTabContainer = PrefabGo.transform.Find("CustomersTabContainer").gameObject;
		_competitionTab = PrefabGo.transform.Find("RightTab").gameObject;
		_competitionTabContainer = PrefabGo.transform.Find("CompetitionTabContainer").gameObject;

		_tabContainersByTab.Add(_mainTab, _mainTabContainer);
		_tabContainersByTab.Add(_customersTab, _customersTabContainer);
		_tabContainersByTab.Add(_competitionTab, _competitionTabContainer);

		_tabLabelsByTab.Add(_mainTab, PrefabGo.transform.Find("LeftTabLabel").GetComponent<UILabel>());
		_tabLabelsByTab.Add(_customersTab, PrefabGo.transform.Find("MiddleTabLabel").GetComponent<UILabel>());
		_tabLabelsByTab.Add(_competitionTab, PrefabGo.transform.Find("RightTabLabel").GetComponent<UILabel>());

		_leftSide = PrefabGo.transform
			.Find("LeftSide").gameObject;

		_scrollviewLeft = _leftSide.transform.Find("ScrollViewLeft").GetComponent<UIDraggablePanel>();
		_scrollviewLeftSmall = _leftSide.transform.Find("ScrollViewLeftSmall").GetComponent<UIDraggablePanel>();
		_marketplacesTable = _scrollviewLeft.transform.Find("UITable").GetComponent<UITable>();
		_marketplacesTableSmall = _scrollviewLeftSmall.transform.Find("UITable").GetComponent<UITable>();
		_customersScrollview = _customersTabContainer.transform.Find("Scrollview").GetComponent<UIDraggablePanel>();
		_profilesTable = _customersScrollview.transform.Find("ProfilesTable").GetComponent<UITable>();

		_batchInfo = PrefabGo.transform.Find("BatchInfo").gameObject;
		_batchNameLabel = _batchInfo.transform.Find("NameLabel").GetComponent<UILabel>();
		_batchInfoLabel = _batchInfo.transform.Find("InfoLabel").GetComponent<UILabel>();
		_detailsButton = _batchInfo.transform.Find("DetailsButton").gameObject;

		_competitionScrollview = _competitionTabContainer.transform.Find("Scrollview").GetComponent<UIDraggablePanel>();
		_competitionNumCompetitorsLabel = _competitionScrollview.transform.Find("NumCompetitorsLabel").GetComponent<UILabel>();
		_competitionRestockLabel =  _competitionScrollview.transform.Find("RestockLabel").GetComponent<UILabel>(); 
		_competitorsTable = _competitionScrollview.transform.Find("UITable").GetComponent<UITable>();

		_stockFeeLabel = _mainTabContainer.transform.Find("sfGroup/Amount").GetComponent<UILabel>();
		_commissionLabel = _mainTabContainer.transform.Find("comGroup/Amount").GetComponent<UILabel>();
		_customersPerMonthLabel = _mainTabContainer.transform.Find("cpmGroup/Amount").GetComponent<UILabel>();
		_shelfSpaceAvailableLabel = _mainTabContainer.transform.Find("ssaGroup/Amount").GetComponent<UILabel>();
		_unitsSoldAmountLabel = _mainTabContainer.transform.Find("unitsSoldAmountLabel").GetComponent<UILabel>();
		_totalProfitAmountLabel = _mainTabContainer.transform.Find("totalProfitAmountLabel").GetComponent<UILabel>();
		_budgetLowLabel = _customersScrollview.transform.Find("budgetLowLabel").GetComponent<UILabel>();
		_budgetAverageLabel = _customersScrollview.transform.Find("budgetAverageLabel").GetComponent<UILabel>();
		_budgetHighLabel = _customersScrollview.transform.Find("budgetHighLabel").GetComponent<UILabel>();
		_thirstLowLabel = _customersScrollview.transform.Find("thirstLowLabel").GetComponent<UILabel>();
		_thirstAverageLabel = _customersScrollview.transform.Find("thirstAverageLabel").GetComponent<UILabel>();
		_thirstHighLabel = _customersScrollview.transform.Find("thirstHighLabel").GetComponent<UILabel>();

		_customersNotYetResearchedLabel = _customersScrollview.transform.Find("NoResearchLabel").GetComponent<UILabel>();

		_researchButton = PrefabGo.transform.Find("ResearchButton").gameObject;
		_researchButtonLabel = _researchButton.transform.Find("Label").GetComponent<UILabel>();
		_researchButtonSprite = _researchButton.transform.Find("Background").GetComponent<UISprite>();

		_pastSalesButton = PrefabGo.transform.Find("PastSalesButton").gameObject;
		_pastSalesButtonLabel = _pastSalesButton.transform.Find("Label").GetComponent<UILabel>();
		_pastSalesButtonSprite = _pastSalesButton.transform.Find("Background").GetComponent<UISprite>();

		// The three tabs share TabClicked, which tells them apart by the GameObject passed in.
		UIEventListener.Get(_researchButton).onClick += ResearchButtonClicked;
		UIEventListener.Get(_pastSalesButton).onClick += PastSalesButtonClicked;
		UIEventListener.Get(_mainTab).onClick += TabClicked;
		UIEventListener.Get(_customersTab).onClick += TabClicked;
		UIEventListener.Get(_competitionTab).onClick += TabClicked;
		UIEventListener.Get(_detailsButton).onClick += DetailsClicked;

		// Colour given to inactive tabs and their labels.
		_grayColor = NGUITools.ParseColor("b9b9b9");
	}

	/// <summary>
	/// Does nothing unless a batch is being sold through TermsOfSaleMenu.
	/// </summary>
	void DetailsClicked(GameObject g)
	{
		if (TermsOfSaleMenu.Instance.Batch != null)
		{
			BatchDetailModal.Instance.Populate(TermsOfSaleMenu.Instance.Batch);
			BatchDetailModal.Instance.Show();
		}
	}

	/// <summary>
	/// Looks for a pooled entry whose Available is false. While the list has none, for example
	/// before the first rebuild, it schedules itself again with Utils.CallLater until one appears.
	/// </summary>
	public void HighlightSellButton()
	{
		var listItem = _marketplaceListItemPool.GetItem(x => !x.Available);
		if (listItem == null)
		{
			Utils.CallLater(HighlightSellButton);
			return;
		}

		Spotlight.Instance.Highlight(listItem.ButtonGo, true, true);
	}


	public void GoToCustomersTab()
	{
		TabClicked(_customersTab);
	}

	public void GoToCompetitionTab()
	{
		TabClicked(_competitionTab);
	}

	/// <summary>
	/// A click on the tab that is already active returns at once. Otherwise the old tab is greyed,
	/// the new one is whitened, its container is shown, and the work specific to that tab follows.
	/// </summary>
	void TabClicked(GameObject g)
	{
		if (_activeTab == g)
			return;

		Audio.Instance.PlaySfx("page_turn_short", .8f, .1f, false);

		// No tab has been active yet, so all three containers are hidden, since none can be looked
		// up through _activeTab.
		if (_activeTab == null)
		{
			NGUITools.SetActive(_customersTabContainer, false);
			NGUITools.SetActive(_competitionTabContainer, false);
			NGUITools.SetActive(_mainTabContainer, false);
		}
		else
		{
			NGUITools.SetActive(_tabContainersByTab[_activeTab], false);
			_activeTab.GetComponent<UISprite>().color = _grayColor;
			_tabLabelsByTab[_activeTab].color = _grayColor;
		}

		_activeTab = g;
		NGUITools.SetActive(_tabContainersByTab[_activeTab], true);
		_activeTab.GetComponent<UISprite>().color = Color.white;
		_tabLabelsByTab[_activeTab].color = Color.white;

		if (_activeTab == _customersTab)
		{
			// The customer groups may have been filled while their container was hidden, so the
			// table is laid out again and each group is updated before the deferred scroll reset.
			_profilesTable.Reposition();
			_styleGroupListItemPool.ForEach(x => x.Update());
			Utils.CallLater(_customersScrollview.ResetPositionAlt);
		}
		else if (_activeTab == _competitionTab)
		{
			Utils.CallLater(_competitionScrollview.ResetPositionAlt);

			MetaFiz.MetaTipManager.Instance.ShowTip("marketplaceCompetition");
		}
		else
		{
			// The main tab shows sales totals, which are computed only while that tab is active.
			UpdateUnitsSoldAndTotalProfit();
		}

		UpdateButtons();

		// Fixes the z depth of both scroll views at 0 and the background at 1 on every tab change.
		_customersScrollview.transform.SetLocalPositionZ(0f);
		_competitionScrollview.transform.SetLocalPositionZ(0f);
		_bgTransform.SetLocalPositionZ(1f);
	}

	/// <summary>
	/// Reads SelectedItem.Marketplace, so an entry must be selected. The tutorial advances only
	/// when it waits on this exact step.
	/// </summary>
	void ResearchButtonClicked(GameObject go)
	{
		if (TutorialManager.Instance.SessionTutorialStep == ETutorialStep.ClickDoResearchFromMenu)
			TutorialManager.Instance.Advance();
		MarketResearchModal.Instance.Show();
		MarketResearchModal.Instance.Populate(SelectedItem.Marketplace);
	}
	/// <summary>
	/// A parentMarketplaceId of -1 means the marketplace has no parent, so only batches first sold
	/// there match. Otherwise batches from any marketplace sharing its parent match, and the title
	/// names the parent. The lambda reads SelectedItem when the filter runs, not when it is set.
	/// </summary>
	void PastSalesButtonClicked(GameObject go)
	{
		if (SelectedItem.Marketplace.parentMarketplaceId == -1)
		{
			BatchesMenu.Instance.SetFilterDelegate(x => x.originalMetaMarketplaceId == SelectedItem.Marketplace.id);
			BatchesMenu.Instance.TitleTextOverride = string.Format("Previous Sales at {0}", SelectedItem.Marketplace.Name);
		}
		else
		{
			BatchesMenu.Instance.SetFilterDelegate(BatchWasSoldAtCommonParentMarketplace);
			BatchesMenu.Instance.TitleTextOverride = string.Format("Previous Sales at {0}", MetaMarketplaceManager.Instance.Get(SelectedItem.Marketplace.parentMarketplaceId).Name);
		}

		// The empty-list text always names the selected marketplace itself, even when the title
		// names its parent.
		BatchesMenu.Instance.InstructionsTextIfEmpty = string.Format("No batches have been sold at {0}.", SelectedItem.Marketplace.Name);
		UIManager.Instance.ChangeMenu(BatchesMenu.Instance, true);
	}

	/// <summary>
	/// A batch whose original marketplace id no longer resolves never matches.
	/// </summary>
	bool BatchWasSoldAtCommonParentMarketplace(MetaBeerBatch x)
	{
		var originalMarketplace = MetaMarketplaceManager.Instance.Get(x.originalMetaMarketplaceId);
		if (originalMarketplace == null)
			return false;

		return originalMarketplace.parentMarketplaceId == SelectedItem.Marketplace.parentMarketplaceId;
	}

	/// <summary>
	/// Both buttons start enabled and white, then get greyed case by case. With no selection they
	/// stay enabled.
	/// </summary>
	public void UpdateButtons()
	{
		_researchButton.collider.enabled = true;
		_researchButtonLabel.color = Color.white;
		_researchButtonSprite.color = Color.white;
		_pastSalesButton.collider.enabled = true;
		_pastSalesButtonLabel.color = Color.white;
		_pastSalesButtonSprite.color = Color.white;

		if (SelectedItem != null && SelectedItem.Marketplace.Locked)
		{
			_pastSalesButtonLabel.color = Color.gray;
			_pastSalesButton.collider.enabled = false;
			_pastSalesButtonSprite.color = Color.gray;
		}

		if (SelectedItem != null && SelectedItem.Marketplace.pendingResearchLevel != 0)
		{
			string weekStr = string.Empty;
			// Turns the completion time into a 1-based month within a 12-month year, plus a
			// quarter-month week. For example, 25.6 gives 25.6 % 12 + 1 = 2.6, whose fraction 0.6
			// falls in W3, so the label reads "Researching Until M2 W3".
			float month = SelectedItem.Marketplace.pendingResearchCompletionMonths % 12 + 1;
			float monthDecimals = month - Mathf.Floor(month);
			if (monthDecimals < 0.25f)
				weekStr = "W1";
			else if (monthDecimals < 0.5f)
				weekStr = "W2";
			else if (monthDecimals < 0.75f)
				weekStr = "W3";
			else
				weekStr = "W4";
			_researchButtonLabel.text = string.Format("Researching Until M{0} {1}", Mathf.FloorToInt(month), weekStr);
			_researchButtonLabel.color = Color.gray;
			_researchButton.collider.enabled = false;
			_researchButtonSprite.color = Color.gray;
		}
		else
			_researchButtonLabel.text = "Do Research";
	}

	GameObject _activeTab;

	/// <summary>
	/// Rebuilds the list and picks the selection again: the same marketplace object if it is still
	/// listed, otherwise a sibling, otherwise the first entry.
	/// </summary>
	void PopulateMarketplaces()
	{
		MetaMarketplace oldSelectedMarketplace = null;
		if (SelectedItem != null)
			oldSelectedMarketplace = SelectedItem.Marketplace;

		int priorParentMarketplaceId = -1;
		if (oldSelectedMarketplace != null)
		{
			// A rotating marketplace that has closed is dropped from the selection; its parent id
			// is kept so that the first listed marketplace with the same parent is selected
			// instead.
			if (!oldSelectedMarketplace.isOpen && oldSelectedMarketplace.isRotatingMarketplace)
			{
				priorParentMarketplaceId = oldSelectedMarketplace.parentMarketplaceId;
				oldSelectedMarketplace = null;
			}
		}

		// Clearing the selection first collapses the old entry before its pooled object is
		// released and reused.
		SelectItem(null);

		_marketplaceListItemPool.ReleaseAll();

		// Seasonal marketplaces stay in the list even while closed; every other kind needs isOpen.
		var visibleMarketplaces = MetaMarketplaceManager.Instance.VisibleData.Where(x => x.isOpen || x.IsSeasonalMarketplace()).ToList();
		visibleMarketplaces.Sort((x, y) =>
			{
				// bool.CompareTo orders false before true, so unlocked marketplaces come first,
				// each group ordered by sortOrderZeroIsFirst ascending.
				var z = x.Locked.CompareTo(y.Locked);
				if (z != 0)
					return z;
				return x.sortOrderZeroIsFirst.CompareTo(y.sortOrderZeroIsFirst);
			});


		MarketplaceListItem firstItem = null;
		foreach (var m in visibleMarketplaces)
		{
			var x = _marketplaceListItemPool.GetItem();
			if (firstItem == null)
				firstItem = x;

			// Entries go into the small table while a batch is preselected, matching the panel
			// that UpdateBatchInfo shows.
			if (TermsOfSaleMenu.Instance.Batch == null)
			{
				x.Init(_marketplacesTable.transform, _marketplacesTable);
				x.Scrollview = _scrollviewLeft;
				x.ParentTo(_marketplacesTable.transform, _marketplacesTable);
			}
			else
			{
				x.Init(_marketplacesTableSmall.transform, _marketplacesTableSmall);
				x.Scrollview = _scrollviewLeftSmall;
				x.ParentTo(_marketplacesTableSmall.transform, _marketplacesTableSmall);
			}

			x.Populate(m);
			x.Update();
			// With no earlier selection, priorParentMarketplaceId is still -1, so this picks the
			// first listed marketplace that has no parent.
			if (SelectedItem == null && oldSelectedMarketplace == null && m.parentMarketplaceId == priorParentMarketplaceId)
			{
				x.SetExpanded(true);
				SelectItem(x);
			}
		}

		if (oldSelectedMarketplace != null)
		{
			// Matched by reference, so a marketplace replaced by a new object is not found and the
			// fallback below applies.
			var selectedItem = _marketplaceListItemPool.GetItem(x => x.Marketplace == oldSelectedMarketplace);
			if (selectedItem != null)
				SelectItem(selectedItem);
		}

		if (SelectedItem == null)
		{
			if (firstItem == null)
				Log.Error("No open marketplaces available!");
			else
				SelectItem(firstItem);
		}


		// Both tables are laid out, since entries may have moved from one to the other since the
		// last rebuild.
		_marketplacesTable.Reposition();
		_marketplacesTableSmall.Reposition();
	}

	public override void Show(EAnimationStyle style)
	{
		base.Show(style);

		// The first call greys whichever tab was active before. The second, after _activeTab is
		// cleared, always takes the full path through the null branch, so the main tab refreshes
		// even if it was already active.
		TabClicked(_mainTab);
		_activeTab = null;
		TabClicked(_mainTab);

		ScrollingBackgroundMenu.Instance.SetTint("a09d73");
		// Update runs every frame until Hide removes it.
		FizMain.Instance.onUpdate += Update;
		TopBarMenu.Instance.TitleText = "Marketplaces";
		UpdateBatchInfo();
	}

	public void HighlightResearchButton()
	{
		Spotlight.Instance.Highlight(_researchButton, true, true);
	}

	/// <summary>
	/// Shows units with no decimals, quality, and shelf life with one decimal for the preselected
	/// batch, and moves the list down 200 units to make room. Without a batch the panel hides and
	/// the list returns to 0.
	/// </summary>
	public void UpdateBatchInfo()
	{
		if (TermsOfSaleMenu.Instance.Batch != null)
		{
			NGUITools.SetActive(_batchInfo, true);
			_batchNameLabel.text = string.Format("{0} {1}",
				TermsOfSaleMenu.Instance.Batch.Name,
				TermsOfSaleMenu.Instance.Batch.GetRecipe().Name);
			_batchInfoLabel.text = string.Format("{0:F0}\n{1}\n{2:F1}",
				TermsOfSaleMenu.Instance.Batch.units,
				TermsOfSaleMenu.Instance.Batch.quality,
				TermsOfSaleMenu.Instance.Batch.shelfLifeMonths);
			_leftSide.transform.SetLocalPositionY(-200f);
		}
		else
		{
			NGUITools.SetActive(_batchInfo, false);
			_leftSide.transform.SetLocalPositionY(0f);
		}
	}

	/// <summary>
	/// Closing this menu also closes an open TermsOfSaleMenu and clears its batch, so the next Show
	/// uses the normal table and no batch panel. Setting updateList makes that showing rebuild the
	/// list.
	/// </summary>
	public override void Hide(EAnimationStyle style)
	{
		base.Hide(style);

		if (TermsOfSaleMenu.Instance.PrefabGo.active)
		{
			TermsOfSaleMenu.Instance.Hide(EAnimationStyle.Left);
			TermsOfSaleMenu.Instance.Batch = null;
		}

		FizMain.Instance.onUpdate -= Update;
		updateList = true;
	}

	/// <summary>
	/// Checks run in order: locked, then no shelf space, then a preselected batch, then a batch
	/// picker. The tutorial step advances whichever branch runs.
	/// </summary>
	public void SellButtonClicked()
	{
		if (SelectedItem == null)
			return;

		if (SelectedItem.Marketplace.Locked)
		{
			var mb = new ModalBase();
			mb.PrefabGo.name = "CannotSellMustPurchaseMarketplaceModal";
			mb.SetDimensions(800, 400);
			mb.DestroyOnHide = true;
			// After the purchase this method runs again. Once the marketplace is unlocked, the
			// sale goes on through the later branches; if it is still locked, the same modal
			// appears again.
			mb.AddButton(SelectedItem.Marketplace.GetReward().GetPriceString() + " Purchase", 360, x =>
				{
					mb.Hide();
					SelectedItem.PurchaseMarketplace();
					SellButtonClicked();
				});
			mb.AddButton("Cancel", x => mb.Hide());
			mb.SetText("Not Yet Purchased", string.Format("You don't own the distribution rights for {0}.  You must acquire them before you can sell here.\n\nWould you like the purchase them now?", SelectedItem.Marketplace.Name), true);
			mb.Show();
		}
		else if (SelectedItem.Marketplace.stockSizeAvailable <= 0)
		{
			var mb = new ModalBase();
			mb.PrefabGo.name = "CannotSellNoShelfSpaceAvailable";
			mb.SetDimensions(800, 400);
			mb.DestroyOnHide = true;
			mb.AddButton("Okay", x =>
				{
					mb.Hide();
				});
			mb.SetText("No Shelf Space", string.Format("There currently is no Shelf Space available at {0}.  Please try again later.", SelectedItem.Marketplace.Name), true);
			mb.Show();
		}
		else if (TermsOfSaleMenu.Instance.Batch != null)
		{
			TermsOfSaleMenu.Instance.Populate(SelectedItem.Marketplace, TermsOfSaleMenu.Instance.Batch);
			TermsOfSaleMenu.Instance.Show(EAnimationStyle.Left);
		}
		else
		{
			// Only batches for which CanBeSold is true are offered.
			BatchesMenu.Instance.SetFilterDelegate(x => x.CanBeSold());
			BatchesMenu.Instance.TitleTextOverride = "Select Batch to sell at " + SelectedItem.Marketplace.Name;
			BatchesMenu.Instance.InstructionsTextIfEmpty = "You have no batches to sell.";
			// Picking a batch fills the terms, goes back to the previous menu, and shows the terms
			// half a second later.
			BatchesMenu.Instance.OnItemClickedOverride = x =>
			{
				TermsOfSaleMenu.Instance.Populate(SelectedItem.Marketplace, x);
				UIManager.Instance.PreviousMenu();
				Utils.CallLater(TermsOfSaleMenu.Instance.Show, 0.5f);
			};
			UIManager.Instance.ChangeMenu(BatchesMenu.Instance, true);
		}

		if (TutorialManager.Instance.SessionTutorialStep == ETutorialStep.ClickSellBatch)
			TutorialManager.Instance.Advance();
	}

	/// <summary>
	/// Matches by id rather than by reference, and does nothing if no listed entry has that id.
	/// </summary>
	public void SelectItemWithMarketplace(MetaMarketplace market)
	{
		MarketplaceListItem selectedItem = _marketplaceListItemPool.GetItem(x => x.Marketplace.id == market.id);
		if (selectedItem != null)
			SelectItem(selectedItem);
	}

	public void SelectItem(MarketplaceListItem item)
	{
		SelectItem(item, false);
	}

	/// <summary>
	/// force lets the current item be processed again, as UpdateItemIfSelected does. A null item
	/// only collapses the old entry and skips all panel updates.
	/// </summary>
	public void SelectItem(MarketplaceListItem item, bool force)
	{
		if (item == SelectedItem && !force)
			return;

		var oldSelectedItem = SelectedItem;
		SelectedItem = item;

		// Only entries whose Available is false are collapsed here.
		if (oldSelectedItem != null && !oldSelectedItem.Available)
		{
			oldSelectedItem.SetExpanded(false);
			oldSelectedItem.Update();
		}

		if (item == null)
			return;

		item.SetExpanded(true);

		// Removes the previous groups from the table; reused groups are parented again through
		// ParentTo below.
		_profilesTable.transform.DetachChildren();


		PopulateTextWithSelectedItem();

		var selectedMarketplace = item.Marketplace;

		if (selectedMarketplace.IsSeasonalMarketplace())
		{
			MetaTipManager.Instance.ShowTip("seasonalMarketplaces");
		}
		if (selectedMarketplace.isRotatingMarketplace)
		{
			MetaTipManager.Instance.ShowTip("rotatingMarketplaces");
		}

		_competitorListItemPool.ReleaseAll();

		_styleGroupListItemPool.ReleaseAll();

		// No customers polled means no research: every budget and thirst field shows "?" and no
		// style groups are built.
		if (selectedMarketplace.researchData.numCustomersPolled == 0)
		{
			_budgetLowLabel.text = _budgetHighLabel.text = _budgetAverageLabel.text = _thirstLowLabel.text = _thirstHighLabel.text = _thirstAverageLabel.text = "?";
			if (selectedMarketplace.id == MetaMarketplaceManager.kTwelveBellsId)
			{
				_customersNotYetResearchedLabel.text = "Can't research, no customers to question.";
			}
			else
			{
				_customersNotYetResearchedLabel.text = "Not yet researched.";
			}
		}
		else
		{
			_customersNotYetResearchedLabel.text = string.Empty;
			_budgetLowLabel.text = selectedMarketplace.researchData.budgetMin.ToString();
			_budgetAverageLabel.text = selectedMarketplace.researchData.budgetAvg.ToString();
			_budgetHighLabel.text = selectedMarketplace.researchData.budgetMax.ToString();
			// Thirst shows as a fifth, rounded down: an average of 23 shows as 4.
			_thirstLowLabel.text = string.Format("{0:F0}", Mathf.Floor(selectedMarketplace.researchData.thirstMin / 5));
			_thirstAverageLabel.text = string.Format("{0:F0}", Mathf.Floor(selectedMarketplace.researchData.thirstAvg / 5));
			_thirstHighLabel.text = string.Format("{0:F0}", Mathf.Floor(selectedMarketplace.researchData.thirstMax / 5));

			foreach (var pair in _tasteProfileQuantityPairListsByMetaStyleId)
			{
				pair.Value.Clear();
			}

			// Groups taste profiles by the style id of their taste profile, creating a bucket the
			// first time a style appears.
			foreach (var tqp in selectedMarketplace.researchData.tasteProfiles)
			{
				if (_tasteProfileQuantityPairListsByMetaStyleId.ContainsKey(tqp.GetMetaItem<MetaTasteProfile>().styleId))
				{
					_tasteProfileQuantityPairListsByMetaStyleId[tqp.GetMetaItem<MetaTasteProfile>().styleId].Add(tqp);
				}
				else
				{
					var list = new List<MetaTasteProfileQuantityPair>();
					list.Add(tqp);
					_tasteProfileQuantityPairListsByMetaStyleId.Add(tqp.GetMetaItem<MetaTasteProfile>().styleId, list);
				}
			}

			foreach (var pair in _tasteProfileQuantityPairListsByMetaStyleId)
			{
				if (!pair.Value.Any())
					continue;

				var p = _styleGroupListItemPool.GetItem();
				p.ParentTo(_profilesTable.transform);
				p.Scrollview = _customersScrollview;


				p.Populate(pair.Value, selectedMarketplace.researchData.numCustomersPolled, _profilesTable.transform);
				p.Update();
				// Names are chosen so that larger groups get smaller names: 120 samples gives
				// "9880" and 37 gives "9963".
				p.go.name = string.Format("{0:D4}", 10000 - p.NumSamplesInGroup);
			}

			// Layout is deferred, and the scroll view resets only if the customers tab is still
			// active when it runs.
			Utils.CallLater(() =>
				{
					_profilesTable.Reposition();
					if (_activeTab == _customersTab)
						_customersScrollview.ResetPositionAlt();
				});
		}

		if (selectedMarketplace.researchData.numCompetitorsPolled == 0)
		{
			_competitionNumCompetitorsLabel.text = "Not yet researched.";
		}
		else
		{
			// Singular wording only when there is exactly one competitive batch.
			if (selectedMarketplace.competitiveBatches.Length == 1)
			{
				_competitionNumCompetitorsLabel.text = "1 Competitor Total";
			}
			else
			{
				_competitionNumCompetitorsLabel.text = string.Format("{0} Competitors Total", selectedMarketplace.competitiveBatches.Length);
			}
			var i = 0;
			var batches = selectedMarketplace.competitiveBatches.ToList();
			// Sorts by style name, then by higher researchAvgQuality first. A style id that cannot
			// be found logs a warning and counts as equal.
			batches.Sort((x, y) =>
				{
					if (MetaStyleManager.Instance.Get(x.styleId) == null)
					{
						Debug.LogWarning("Cannot find style with id " + x.styleId);
						return 0;
					}
					if (MetaStyleManager.Instance.Get(y.styleId) == null)
					{
						Debug.LogWarning("Cannot find style with id " + y.styleId);
						return 0;
					}
					var z = MetaStyleManager.Instance.Get(x.styleId).Name.CompareTo(MetaStyleManager.Instance.Get(y.styleId).Name);
					if (z == 0)
						return y.researchAvgQuality.CompareTo(x.researchAvgQuality);
					return z;
				});
			foreach (var batch in batches)
			{
				var c = _competitorListItemPool.GetItem();
				c.Populate(batch, _competitorsTable.transform);
				// Zero-padded index names ("0000", "0001", …) record the sorted order in the
				// object names.
				c.go.name = string.Format("{0:D4}", i);
				i += 1;
			}

			Utils.CallLater(() =>
				{
					_competitorsTable.Reposition();
					if (_activeTab == _competitionTab)
						_competitionScrollview.ResetPositionAlt();
				});
		}

		// The active tab's scroll view resets now. On the main tab the sales totals are recomputed
		// instead.
		if (_activeTab == _customersTab)
		{
			_customersScrollview.ResetPositionAlt();
		}
		else if (_activeTab == _competitionTab)
		{
			_competitionScrollview.ResetPositionAlt();
		}
		else
			UpdateUnitsSoldAndTotalProfit();

		UpdateButtons();
	}

	/// <summary>
	/// Update the item info if displayed
	/// </summary>
	/// <param name="marketplace"></param>
	public void UpdateItemIfSelected(MetaMarketplace marketplace)
	{
		// The comparison is by reference, and a forced SelectItem rebuilds every panel for that
		// entry.
		if (SelectedItem == null)
			return;

		if (SelectedItem.Marketplace == marketplace)
			SelectItem(SelectedItem, true);
	}

	/// <summary>
	/// Does nothing while the menu is hidden, and toggles only the normal scroll view, not the
	/// small one.
	/// </summary>
	public void SetLeftPaneVisible(bool val)
	{
		if (!PrefabGo.active)
			return;

		NGUITools.SetActive(_scrollviewLeft.gameObject, val);
	}

	/// <summary>
	/// Runs each frame while shown. It drops a selection whose marketplace has gone, rebuilds the
	/// list once per updateList request, updates the countdown for the active tab, and refreshes
	/// the main figures.
	/// </summary>
	public void Update()
	{
		if (SelectedItem != null && SelectedItem.Marketplace == null)
		{
			SelectItem(null, true);
		}

		if (updateList)
		{
			updateList = false;
			PopulateMarketplaces();
		}

		if (_activeTab == _competitionTab && SelectedItem != null)
		{
			// Months until the next competitor restock. Seasonal and rotating marketplaces replace
			// or cap this with their opening or closing time as below.
			var restockMonth = SelectedItem.Marketplace.nextCompetitorRestockMonths - FizMain.User.GetMonths();
			if (SelectedItem.Marketplace.IsSeasonalMarketplace())
			{
				if (SelectedItem.Marketplace.isOpen)
				{
					// is seasonal and open. the restock date should be when it closes
					var monthsUntilClose = SelectedItem.Marketplace.GetMonthsUntilClose();
					if (restockMonth > monthsUntilClose)
						restockMonth = SelectedItem.Marketplace.GetMonthsUntilOpen();
				}
				else
				{
					// is seasonal and is closed. the restock date should be when it opens
					restockMonth = SelectedItem.Marketplace.GetMonthsUntilOpen();
				}
			}
			else if (SelectedItem.Marketplace.isRotatingMarketplace)
			{
				// is rotating and is open or closed? the restock date should be when it rotates instead
				var monthsUntilClose = SelectedItem.Marketplace.GetMonthsUntilClose();
				if (restockMonth > monthsUntilClose)
					restockMonth = monthsUntilClose;
			}
			// Turns months into a minutes:seconds countdown. If monthInSeconds were 60, 1.5 months
			// gives 90 s and shows "1.5 months (01:30)". TimeSpan.Minutes drops whole hours, so
			// 3700 s would show 01:40.
			TimeSpan timeSpan = new TimeSpan(0, 0, Mathf.FloorToInt(restockMonth * FizMain.User.monthInSeconds));
			_competitionRestockLabel.text = string.Format("New competitors will be stocked in {0:F1} months ({1:D2}:{2:D2}).", restockMonth, timeSpan.Minutes, timeSpan.Seconds);
		}
		else if (_activeTab == _mainTab && SelectedItem != null)
		{
			var marketplace = SelectedItem.Marketplace;
			// Only marketplaces that are neither seasonal nor rotating are always open. A rotating
			// marketplace for which IsParentOnly is true gets its own always-open wording.
			if ((!marketplace.IsSeasonalMarketplace()) && (!marketplace.isRotatingMarketplace))
			{
				_mainOpenLabel.text = "This marketplace is always open.";
			}
			else if (marketplace.isOpen)
			{
				var monthsUntilClose = marketplace.GetMonthsUntilClose();
				TimeSpan timeSpan = new TimeSpan(0, 0, Mathf.FloorToInt(monthsUntilClose * FizMain.User.monthInSeconds));
				if (marketplace.isRotatingMarketplace)
				{
					if (marketplace.IsParentOnly())
					{
						_mainOpenLabel.text = "This rotating marketplace is always open.";
					}
					else
					{
						_mainOpenLabel.text = string.Format("This marketplace rotates in {0:F1} months ({1:D2}:{2:D2}).", monthsUntilClose, timeSpan.Minutes, timeSpan.Seconds);
					}
				}
				else
				{
					_mainOpenLabel.text = string.Format("This marketplace will close in {0:F1} months ({1:D2}:{2:D2}).", monthsUntilClose, timeSpan.Minutes, timeSpan.Seconds);
				}
			}
			else
			{
				var monthsUntilOpen = marketplace.GetMonthsUntilOpen();
				TimeSpan timeSpan = new TimeSpan(0, 0, Mathf.FloorToInt(monthsUntilOpen * FizMain.User.monthInSeconds));
				_mainOpenLabel.text = string.Format("This marketplace will open in {0:F1} months ({1:D2}:{2:D2}).", monthsUntilOpen, timeSpan.Minutes, timeSpan.Seconds);
			}

			// Totals are recomputed at most once every 1.5 seconds instead of every frame; the
			// flag stops a second call from being queued.
			if (!_updatingUnitsSoldAndTotalProfit)
			{
				Utils.CallLater(UpdateUnitsSoldAndTotalProfit, 1.5f);
				_updatingUnitsSoldAndTotalProfit = true;
			}
		}

		PopulateTextWithSelectedItem();
	}

	/// <summary>
	/// The flag is cleared first so Update can queue the next run. The method returns early unless
	/// this menu is current, the main tab is active and a marketplace is selected.
	/// </summary>
	void UpdateUnitsSoldAndTotalProfit()
	{
		_updatingUnitsSoldAndTotalProfit = false;
		if (UIManager.Instance.CurrentMenu != MarketplaceMenu.Instance || _activeTab != _mainTab || SelectedItem == null || SelectedItem.Marketplace == null)
			return;

		var totalUnitsSold = 0;
		float totalProfit = 0f;
		var mp = SelectedItem.Marketplace;
		// Uses the same rule as the past-sales filter: a marketplace without a parent counts only
		// its own batches, and a child counts batches from every marketplace sharing its parent.
		if (mp.parentMarketplaceId == -1)
		{
			foreach (var x in MetaBeerBatchManager.Instance.Data.Where(x => x.originalMetaMarketplaceId == mp.id))
			{
				totalUnitsSold += x.GetUnitsSold();
				totalProfit += x.GetProfit();
			}
		}
		else
		{
			foreach (var x in MetaBeerBatchManager.Instance.Data.Where(x => MetaMarketplaceManager.Instance.Get(x.originalMetaMarketplaceId) != null && MetaMarketplaceManager.Instance.Get(x.originalMetaMarketplaceId).parentMarketplaceId == mp.parentMarketplaceId))
			{
				totalUnitsSold += x.GetUnitsSold();
				totalProfit += x.GetProfit();
			}
		}
		_unitsSoldAmountLabel.text = totalUnitsSold.ToString();
		// Profit is rounded to a whole number.
		_totalProfitAmountLabel.text = string.Format("{0:F0}", totalProfit);
	}

	/// <summary>
	/// Refreshes the main tab's figures and does nothing without a selected marketplace.
	/// </summary>
	void PopulateTextWithSelectedItem()
	{
		if (SelectedItem == null || SelectedItem.Marketplace == null)
			return;

		var marketplace = SelectedItem.Marketplace;

		_customersPerMonthLabel.text = marketplace.GetCustomersPerMonthString();

		// When shelf space is partly used, the free amount appears in an NGUI colour tag over the
		// maximum: 3 of 10 gives "[ff7825]3[-] / 10". When all space is free, only the number is
		// shown.
		if (marketplace.stockSizeAvailable < marketplace.stockSizeMax)
			_shelfSpaceAvailableLabel.text = string.Format("[{0}]{1}[-] / {2}", "ff7825", marketplace.stockSizeAvailable, marketplace.stockSizeMax);
		else
			_shelfSpaceAvailableLabel.text = string.Format("{0}", marketplace.stockSizeAvailable);
		// Commission is stored as a fraction: 0.15 shows as "15%".
		_commissionLabel.text = string.Format("{0:F0}%", marketplace.commission * 100);
		_stockFeeLabel.text = marketplace.stockFee.ToString();
	}
}
