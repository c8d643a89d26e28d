/*
 * Shows the player's beer batches in a sortable list, thirty per page. Each PopulateList call
 * re-reads MetaBeerBatchManager data, keeps batches that pass _filterDelegate, and orders them by
 * the current sort column and direction. It then fills pooled rows for the page that starts at
 * _pivot. Header clicks change the sort, and the page buttons move _pivot; both then repopulate.
 * Show sets the title and populates, while Hide resets the paging, the filter and the per-open
 * settings. ShowNextOrPrevBatchDetails steps through the same sorted list to drive the batch
 * detail modal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MetaFiz;
using Talbedex;

using UnityEngine;

public class BatchesMenu : Talbedex.MenuBaseSingleton<BatchesMenu> {
	/// <summary>
	/// Page size: it is the step _pivot moves by, and the list count above which the pagination bar
	/// appears.
	/// </summary>
	private const int kItemsDisplayedPerPage = 30;
	
	private enum ESort { Status, Date, Recipe, Profit, Id, Quality };
	private enum ESortOrder { Descending, Ascending };
	
	private ESortOrder _sortOrder = ESortOrder.Ascending;
	
	private UIGrid _grid;
	private UIDraggablePanel _dragPanel;
	
	//headers
	private GameObject _idGo;
	private GameObject _recipeGo;
	private GameObject _dateGo;
	private GameObject _statusGo;
	private GameObject _profitGo;
	private GameObject _qualityGo;
	
	private UILabel _instructionsLabel;
	
	private GameObject _arrow;
	/// <summary>
	/// With no initializer this starts at ESort.Status, the first enum value, with the ascending
	/// order set above.
	/// </summary>
	private ESort _sort;
	
	private Talbedex.InstancePool<BatchListItem> _itemPool = new Talbedex.InstancePool<BatchListItem>();
	
	/// <summary>
	/// Filtered and sorted snapshot rebuilt by each PopulateList; it stays null until the first
	/// populate, which ShowNextOrPrevBatchDetails checks.
	/// </summary>
	private List<MetaBeerBatch> _sortedList;
	
	private GameObject _pagination;
	private UIAnchor _paginationAnchor;
	private GameObject _prevPageButton;
	private GameObject _nextPageButton;
	private UILabel _pageLabel;
	private UILabel _totalLabel;
	/// <summary>
	/// Written by PopulateList and read by ElementsVisible, so reactivating the menu does not
	/// re-show a pagination bar the current list doesn't need.
	/// </summary>
	private bool _paginationVisible;
	
	
	private Transform _wrapper;
	
	/// <summary>
	/// Index into _sortedList of the first row on the current page. It starts at 0 and moves only
	/// in steps of kItemsDisplayedPerPage, so it stays a multiple of 30; Hide sets it back to 0.
	/// </summary>
	private int _pivot;
	
	public override string PrefabPath {
		get {
			return "BatchesMenu";
		}
	}
	
	public string TitleTextOverride { get; set; }
	public string InstructionsTextIfEmpty { get; set; }

	public delegate bool FilterDelegate(MetaBeerBatch batch);
	
	/// <summary>
	/// Predicate run on every batch in PopulateList; ResetFilterDelegate sets it back to keeping
	/// only player-created batches.
	/// </summary>
	public FilterDelegate _filterDelegate;
	
	public bool SelectingEventBatch { get; set; }

	/// <summary>
	/// Read by Hide only when SelectingEventBatch is set, to restore the game clock's enabled
	/// state.
	/// </summary>
	public bool GameClockEnabledStateBeforeSelectingEventBatch { get; set; }

	public Action<MetaBeerBatch> OnItemClickedOverride;
	
	public override void Init() {
		base.Init();

		// Each child path looked up here must exist in the prefab, because the results are
		// dereferenced right away.
		_wrapper = PrefabGo.transform.Find("Wrapper");

		_pagination = PrefabGo.transform.Find("Pagination").gameObject;
		_paginationAnchor = _pagination.GetComponent<UIAnchor>();
		_prevPageButton = _pagination.transform.Find("BackButton").gameObject;	
		_nextPageButton = _pagination.transform.Find("ForwardButton").gameObject;
		
		_pageLabel = _pagination.transform.Find("PageLabel").GetComponent<UILabel>();
		_totalLabel = _pagination.transform.Find("TotalLabel").GetComponent<UILabel>();
		
		_grid = _wrapper.Find("Scrollview/Grid").GetComponent<UIGrid>();

		_spacerGo = _grid.transform.Find("spacer").gameObject;
		
		_dragPanel = _wrapper.Find("Scrollview").GetComponent<UIDraggablePanel>();
		
		_idGo = _wrapper.Find("IdLabel").gameObject;
		_recipeGo = _wrapper.Find("RecipeLabel").gameObject;

		_dateGo = _wrapper.Find("DateLabel").gameObject;
		_statusGo = _wrapper.Find("StatusLabel").gameObject;
		_profitGo = _wrapper.Find("ProfitLabel").gameObject;
		_qualityGo = _wrapper.Find("QualityLabel").gameObject;
		
		_instructionsLabel = _wrapper.Find("InstructionsLabel").GetComponent<UILabel>();
		
		_arrow = _wrapper.Find("Arrow").gameObject;
		
		// All six headers share one handler, which tells them apart by comparing the clicked
		// object with the stored references.
		UIEventListener.Get(_idGo).onClick += HeaderClicked;
		UIEventListener.Get(_recipeGo).onClick += HeaderClicked;
		UIEventListener.Get(_dateGo).onClick += HeaderClicked;
		UIEventListener.Get(_statusGo).onClick += HeaderClicked;
		UIEventListener.Get(_profitGo).onClick += HeaderClicked;
		UIEventListener.Get(_qualityGo).onClick += HeaderClicked;
		
		UIEventListener.Get(_nextPageButton).onClick += PageButtonClicked;
		UIEventListener.Get(_prevPageButton).onClick += PageButtonClicked;

		// Init sets this default once, but Hide clears it to empty, so later openings show it only
		// if a caller sets it again.
		InstructionsTextIfEmpty = "No batches have yet been brewed.";

		ResetFilterDelegate();
	}
	
	public void ResetScrollviewPositions() {
		_dragPanel.SetDragAmountAlt(0f, 0f, false);
	}

	/// <summary>
	/// Grows the panel's clip height by the whole difference and shifts the grid and wrapper up by
	/// half of it. The drag panel shifts down by half. For example, a difference of 100 gives clip
	/// height +100, grid and wrapper y +50 and panel y -50.
	/// </summary>
	public override void AdjustForVariableHeight (float difference)
	{
		Vector4 v = _dragPanel.Panel.clipRange;
		v.w += difference;
		_dragPanel.Panel.clipRange = v;
		
		Vector3 v2 = _grid.transform.localPosition;
		v2.y += difference * 0.5f;
		_grid.transform.localPosition = v2;

		v2 = _wrapper.localPosition;
		v2.y += difference * 0.5f;
		_wrapper.localPosition = v2;
		
		v2 = _dragPanel.transform.localPosition;
		v2.y -= difference * 0.5f;
		_dragPanel.transform.localPosition = v2;
	}
	
	public void SetFilterDelegate(FilterDelegate del) {
		_filterDelegate = del;
	}
	
	public void ResetFilterDelegate() {
		_filterDelegate = delegate (MetaBeerBatch x) { return x.PlayerCreated; };
	}
	
	/// <summary>
	/// Clicking the active column's header flips the order. Clicking another header selects that
	/// column with its own starting order: descending for Id, Date, Profit and Quality, ascending
	/// for Recipe and Status.
	/// </summary>
	private void HeaderClicked(GameObject g) {
		if(g == _idGo) {
			if(_sort == ESort.Id) {
				SwapSortOrder();
			}
			else {
				_sort = ESort.Id;
				_sortOrder = ESortOrder.Descending;
			}	
		}
		else if(g == _recipeGo) {
			if(_sort == ESort.Recipe) {
				SwapSortOrder();
			}
			else {
				_sort = ESort.Recipe;
				_sortOrder = ESortOrder.Ascending;
			}
			
		}
		else if(g == _dateGo) {
			if(_sort == ESort.Date) {
				SwapSortOrder();
			}
			else {
				_sort = ESort.Date;
				_sortOrder = ESortOrder.Descending;
			}
			
		}
		else if(g == _statusGo) {
			if(_sort == ESort.Status) {
				SwapSortOrder();
			}
			else {
				_sort = ESort.Status;
				_sortOrder = ESortOrder.Ascending;
			}
		}
		else if(g == _profitGo) {
			if(_sort == ESort.Profit) {
				SwapSortOrder();
			}
			else {
				_sort = ESort.Profit;
				_sortOrder = ESortOrder.Descending;
			}
		}
		else if(g == _qualityGo) {
			if(_sort == ESort.Quality) {
				SwapSortOrder();
			}
			else {
				_sort = ESort.Quality;
				_sortOrder = ESortOrder.Descending;
			}
		}
			
		// The arrow label is turned 90 degrees for ascending and 270 for descending.
		if(_sortOrder == ESortOrder.Ascending) {
			_arrow.transform.Find("Label").rotation = Quaternion.Euler(0,0,90);
		}
		else {
			_arrow.transform.Find("Label").rotation = Quaternion.Euler(0,0,270);
		}
		
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(g.transform);
		
		// Places the arrow at the header's x plus its scaled width; a header at x 100, 40 wide, at
		// scale 0.5 puts the arrow at 120.
		_arrow.transform.SetLocalPositionX(g.transform.localPosition.x + bounds.size.x * g.transform.localScale.x);
		
		// _pivot is not reset here, so a re-sort stays on the same page number.
		PopulateList();
	}
	
	private void SwapSortOrder() {
		if(_sortOrder == ESortOrder.Ascending) {
			_sortOrder = ESortOrder.Descending;
		}
		else {
			_sortOrder = ESortOrder.Ascending;
		}
	}
	
	public override void Show (Talbedex.EAnimationStyle style)
	{
		// The anchor is enabled only while the menu is shown; Hide disables it again.
		_paginationAnchor.enabled = true;
		
		base.Show (style);
		
		Talbedex.MenuBaseSingleton<ScrollingBackgroundMenu>.Instance.SetTint("BEEB9F");
		Talbedex.MenuBaseSingleton<TopBarMenu>.Instance.TitleText = string.IsNullOrEmpty(TitleTextOverride) ? "Batches" : TitleTextOverride;

		PopulateList();
	}
	
	public bool ElementsVisible {
		set {
			// Does nothing while the menu is hidden. Reactivating the prefab also reactivates the
			// pagination bar, so it is switched off again when the list fits on one page.
			if(Visible) {
				NGUITools.SetActive(PrefabGo, value);
				if(value) {
					PrefabGo.transform.localPosition = Vector3.zero;
					if(!_paginationVisible) {
						NGUITools.SetActive(_pagination, false);
					}
				}
			}
		}
	}
	
	public override void Hide (Talbedex.EAnimationStyle style)
	{
		// Resets to the first page so the next opening starts there.
		_pivot = 0;
		
		_paginationAnchor.enabled = false;
		FizMain.Instance.GameClockEnabledLocked = false;
		_dragPanel.ResetPositionAlt();
		
		base.Hide (style);
		
		// Restores the clock from the saved state before SelectingEventBatch is cleared further
		// down.
		if(SelectingEventBatch) {
			FizMain.Instance.GameClockEnabled = GameClockEnabledStateBeforeSelectingEventBatch;
		}
		
		// The filter, title override, click override, empty text and selection flag apply to one
		// opening only; all are cleared here.
		ResetFilterDelegate();
		TitleTextOverride = string.Empty;
		OnItemClickedOverride = null;
		
		InstructionsTextIfEmpty = string.Empty;
		SelectingEventBatch = false;
	}
	
	public void ShowNextOrPrevBatchDetails(MetaBeerBatch batch, int direction) {
		
		// When the list was never built, it is built now and the grid is hidden again, so only the
		// modal appears.
		if(_sortedList == null) {
			PopulateList();
			NGUITools.SetActive(_grid.gameObject, false);
		}	
		
		int count = _sortedList.Count;
		
		int index = 0;
		
		// Linear search by id. If the batch is not found, index stays 0 and the first batch is
		// shown.
		for(int i = 0; i < count; ++i) {
			if(_sortedList[i].id == batch.id) {
				index = i + direction;
				break;
			}
		}
		
		// Wraps past either end instead of using a modulo: with 5 batches, index 4 plus 1 gives 5,
		// which becomes 0, and index 0 minus 1 becomes 4.
		if(index >= count) {
			index = 0;
		}
		else if(index < 0) {
			index = count - 1;
		}
		
		Talbedex.BatchDetailModal.Instance.Populate(_sortedList[index]);
		Talbedex.BatchDetailModal.Instance.Show();
		Talbedex.BatchDetailModal.Instance.RefreshCurrentTab();
	}

	private void PageButtonClicked(GameObject g) {
		if(g == _prevPageButton) {
			// A page change only happens if the new page would start inside the list. With 65
			// batches the pivot moves through 0, 30 and 60; at 60, Next does nothing because 90 is
			// not below 65.
			if(_pivot - kItemsDisplayedPerPage >= 0) {
				_pivot -= kItemsDisplayedPerPage;
			}
		}
		else {
			if(_pivot + kItemsDisplayedPerPage < _sortedList.Count) {
				_pivot += kItemsDisplayedPerPage;
			}
		}
		
		_dragPanel.ResetPositionAlt();
		
		PopulateList();
	}
	
	private GameObject _spacerGo;
	
	public void PopulateList() {
		NGUITools.SetActive(_grid.gameObject, false);
		_grid.gameObject.active = true;
		
		// The filter is re-run against current manager data on every call, so added or changed
		// batches show up after any repopulate.
		_sortedList = MetaBeerBatchManager.Instance.Data.Where(x => _filterDelegate(x)).ToList();			
		
		SortList();
		
		// All pooled rows are returned before the rows for the new page are taken.
		_itemPool.ReleaseAll();
		
		if(!_sortedList.Any()) {
			_instructionsLabel.text = InstructionsTextIfEmpty;
		}
		else {
			_instructionsLabel.text = string.Empty;
		}
		
		
		// The bar appears only above 30 batches; exactly 30 fits on one page.
		if(_sortedList.Count > kItemsDisplayedPerPage) {
			_paginationVisible = true;
			MetaTipManager.Instance.ShowTip("batchDisplayLimit");
		}
		else {
			_paginationVisible = false;
		}
		
		NGUITools.SetActive(_pagination, _paginationVisible);
		
		
		int j;
		
		// Clamps the page's end to the list. With _pivot 30 and 45 batches, end is 45, rows 30 to
		// 44 are built, and the label below reads "31-45".
		int end = Math.Min(_pivot + kItemsDisplayedPerPage, _sortedList.Count);
		
		for(j = _pivot; j < end ; ++j) {
			MetaBeerBatch batch = _sortedList[j];
			
			BatchListItem item = _itemPool.GetItem();
			
			item.Init(_grid.transform);
			item.Populate(batch);
			
			// Names each row by its list index padded to four digits, so index 7 becomes "0007".
			item.go.name = string.Format("{0:D4}", j);
			
			// The tip fires only when the current page contains list index 6, which means the
			// first page with at least seven batches.
			if(j == 6) {
				MetaTipManager.Instance.ShowTip("batchesMenu");
			}
		}
		
		_spacerGo.active = true;

		// After the loop j equals end; for an empty list this reads "1-0".
		_pageLabel.text = string.Format("{0}-{1}", _pivot + 1, j);
		_totalLabel.text = string.Format("out of {0}", _sortedList.Count);
		
		// Next is shown while a later page exists, and Back is shown when _pivot is at least 30.
		NGUITools.SetActive(_nextPageButton, (_pivot + kItemsDisplayedPerPage) < _sortedList.Count);
		NGUITools.SetActive(_prevPageButton, (_pivot - kItemsDisplayedPerPage) >= 0);
		
		_grid.Reposition();
		
		
		Talbedex.Utils.CallLater(() => {
			//Fix for ipad issue with scrollview yanking itself all the way back up 
			// when it is pulled and let go.
			var collider = NGUITools.AddWidgetCollider(_grid.gameObject);
			collider.center = new Vector3(collider.center.x, collider.center.y, 1f);
		});
		
	}
	
	/// <summary>
	/// Each column has one comparison; descending reuses the same body with the lambda parameters
	/// named (y,x), which reverses both the main key and the tie-break. Ties are broken by state,
	/// and Status ties by monthsAtBrewEnd.
	/// </summary>
	private void SortList() {
		if(_sort == ESort.Id) {
			if(_sortOrder == ESortOrder.Ascending) {
				_sortedList.Sort( (x,y) => { 
					// The Id column compares batch names, not the numeric id.
					int s1 = x.Name.CompareTo(y.Name);
					return s1 == 0 ? x.state.CompareTo(y.state) : s1;
				} );
			}
			else {
				
				_sortedList.Sort( (y,x) => { 
					int s1 = x.Name.CompareTo(y.Name);
					return s1 == 0 ? x.state.CompareTo(y.state) : s1;
				} );
			}
		}
		else if(_sort == ESort.Date) {
			if(_sortOrder == ESortOrder.Ascending) {
				_sortedList.Sort( (x,y) => { 
					int s1 = x.monthsAtBrewEnd.CompareTo(y.monthsAtBrewEnd);
					return s1 == 0 ? x.state.CompareTo(y.state) : s1;
				} );
			}
			else {
				
				_sortedList.Sort( (y,x) => { 
					int s1 = x.monthsAtBrewEnd.CompareTo(y.monthsAtBrewEnd);
					return s1 == 0 ? x.state.CompareTo(y.state) : s1;
				} );
			}
		}		
		else if(_sort == ESort.Profit) {
			if(_sortOrder == ESortOrder.Ascending) {
				_sortedList.Sort( (x,y) => { 
					int s1 = x.GetProfit().CompareTo(y.GetProfit());
					return s1 == 0 ? x.state.CompareTo(y.state) : s1;
				} );
			}
			else {
				
				_sortedList.Sort( (y,x) => { 
					int s1 = x.GetProfit().CompareTo(y.GetProfit());
					return s1 == 0 ? x.state.CompareTo(y.state) : s1;
				} );
			}
		}
		else if(_sort == ESort.Recipe) {
			if(_sortOrder == ESortOrder.Ascending) {
				_sortedList.Sort( (x,y) => { 
					int s1 = x.GetRecipe().Name.CompareTo(y.GetRecipe().Name);
					return s1 == 0 ? x.state.CompareTo(y.state) : s1;
				} );
			}
			else {
				
				_sortedList.Sort( (y,x) => { 
					int s1 = x.GetRecipe().Name.CompareTo(y.GetRecipe().Name);
					return s1 == 0 ? x.state.CompareTo(y.state) : s1;
				} );
			}
		}
		else if(_sort == ESort.Status) {
			//By default will sort by date as a 2nd tier sort
			if(_sortOrder == ESortOrder.Ascending) {
				_sortedList.Sort( (x,y) => { 
					int s1 = x.state.CompareTo(y.state);
					return s1 == 0 ? x.monthsAtBrewEnd.CompareTo(y.monthsAtBrewEnd) : s1;
				} );
			}
			else {
				
				_sortedList.Sort( (y,x) => { 
					int s1 = x.state.CompareTo(y.state);
					return s1 == 0 ? x.monthsAtBrewEnd.CompareTo(y.monthsAtBrewEnd) : s1;
				} );
			}
		}
		else if(_sort == ESort.Quality) {
			if(_sortOrder == ESortOrder.Ascending) {
				_sortedList.Sort( (x,y) => { 
					int s1 = x.quality.CompareTo(y.quality);
					return s1 == 0 ? x.state.CompareTo(y.state) : s1;
				} );
			}
			else {
				
				_sortedList.Sort( (y,x) => { 
					int s1 = x.quality.CompareTo(y.quality);
					return s1 == 0 ? x.state.CompareTo(y.state) : s1;
				} );
			}
		}
	}

}
