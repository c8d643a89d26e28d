/*
 * Runs the three-page brewing flow: pick or build a recipe on a nine-slot ingredient grid, drag
 * four brewing jobs onto four employees, then spend craft points and start (or queue) a batch.
 * Init looks up every widget by its child path under the prefab and wires the click, press and
 * hold handlers, so it must run before Show. Show resets staff, jobs and craft points and forces
 * the menu onto page 0. ChangePage then switches which widgets are active for each page and, on
 * the review page, fills the single reused batch object. Grid contents flow from the drop zones
 * through GridItemIds into recipe matching, EvaluateRecipe and ShowRecipeDetails. The
 * recipe-matching result also decides whether Next is shown as enabled and whether the page may
 * change.
 */
using Talbedex;
using MetaFiz;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Singleton menu whose prefab is found by the name returned from PrefabPath.
/// </summary>
public class BrewMenu : MenuBaseSingleton<BrewMenu>
{
	private const int kFirstBrewStepPage = 1;
	private const int kLastBrewStepPage = 4;
	private const float kHoldTimeBeforeStartingDrag = 0.3f;
	private const float kHoldMaximumPixelDeltaSq = 525f;
	/// <summary>
	/// Job descriptions shown in the jobs panel by JobItemClicked, one per job type.
	/// </summary>
	private const string kJobDescriptionCleaning = "Cleaning your equipment is arguably the most important step of brewing.  Unsterile equipment results in contamination and defects in the beer.";
	private const string kJobDescriptionMashingBoiling = "Mashing prepares the grains for use in brewing.  Boiling is the process of boiling all the grain and hop content into a water-based solution called wort.  Wort is later transformed into beer by yeast.";
	private const string kJobDescriptionFermenting = "Fermentation occurs when yeast naturally feed off the sugars in wort, producing carbonation and ethanol alcohol, in addition to other flavors.";
	private const string kJobDescriptionPackaging = "Time to put your beer into bottles, kegs, casks, cases, and any other container you might want.  After this, the beer is ready to be sold!";

	/// <summary>
	/// Current recipe list ordering; SortButtonClicked steps it through six values and
	/// SortRecipeList applies it after the locked and visible keys.
	/// </summary>
	private ERecipeListSort _sort;
	/// <summary>
	/// Rebuilt from the recipe manager on every PopulateRecipes call, filtered by the user's
	/// favorites view.
	/// </summary>
	private List<MetaRecipe> _recipeList;
	/// <summary>
	/// Derived from _currentPage in ChangePage: page 0 is the recipe editor, the last page is the
	/// review, and any page in between is employee selection.
	/// </summary>
	private EBrewMenuDisplay _displayType;
	private IngredientDragIcon _dragIcon;
	private JobDragIcon _jobDragIcon;
	private UILabel _titleLabel;
	private UILabel _descriptionLabel;
	private GameObject _prevItemButton;
	private UILabel _prevItemText;
	private GameObject _nextItemButton;
	private GameObject _nextItemButtonBg;
	private UILabel _nextItemText;
	private GameObject _brewButton;
	private UISprite _brewButtonSprite;
	private UIButtonColor _brewButtonUIButtonColor;
	private UILabel _styleLabel;
	private UILabel _rightTabLabel;
	private UILabel _leftTabLabel;
	private UIDraggablePanel _effectsScrollview;
	private UITable _effectsTable;
	private Transform _effectsTableTransform;
	private UIDraggablePanel _ingredientsScrollview;
	private UITable _ingredientsTable;
	private Transform _ingredientsTableTransform;
	private UIDraggablePanel _recipesScrollview;
	private UILabel _noFavoritesLabel;
	/// <summary>
	/// True when the last PopulateRecipes added at least one item; UpdateStar shows the
	/// no-favorites label when it is false.
	/// </summary>
	private bool _recipesInList;
	private UITable _recipesTable;
	private Transform _recipesTableTransform;
	private GameObject _recipeGrid;
	private UIGrid _recipeIconsGrid;
	private UIGrid _recipeTemplateIconsGrid;
	private UILabel _recipeDetailsEmptyLabel;
	private UILabel _nameLabel;
	private GameObject _editorButtons;
	private GameObject _newButton;
	private GameObject _starButton;
	private UISprite _starSprite;
	private GameObject _sortButton;
	private UILabel _sortLabel;
	private UISprite _leftTab;
	private UISprite _rightTab;
	public GameObject _background;
	public GameObject _editorBackground;
	private GameObject _reviewGo;
	/// <summary>
	/// Retry counter used by Show while the recipe-view tutorial step cannot find a recipe button;
	/// it is reset to zero after a success or after giving up.
	/// </summary>
	private int _failureToFindAvailableRecipe;
	private GameObject _craftYieldPlusButton;
	private GameObject _craftYieldMinusButton;
	private UILabel _craftYieldAmountLabel;
	private UILabel _craftYieldDescLabel;
	private GameObject _craftSpeedPlusButton;
	private GameObject _craftSpeedMinusButton;
	private UILabel _craftSpeedAmountLabel;
	private UILabel _craftSpeedDescLabel;
	private GameObject _craftQualityPlusButton;
	private GameObject _craftQualityMinusButton;
	private UILabel _craftQualityAmountLabel;
	private UILabel _craftQualityDescLabel;
	private UILabel _reviewInstructionsLabel;
	private UILabel _reviewCraftPointsRemainingLabel;
	private UIDraggablePanel _reviewEffectsScrollview;
	private UITable _reviewEffectsTable;
	private Transform _reviewEffectsTableTransform;
	/// <summary>
	/// Team craft total captured by ResetCraftPoints; it is the budget the three review allocations
	/// share.
	/// </summary>
	private int _craftPointsTotal;
	/// <summary>
	/// Recomputed by UpdateReviewPage as the total minus the three allocations, so it cannot drift
	/// from the batch values.
	/// </summary>
	private int _craftPointsRemaining;
	/// <summary>
	/// True only while ForceTab is calling TabClicked, so the ingredients tab tip is not shown for
	/// programmatic tab switches.
	/// </summary>
	private bool _forcingTab;
	/// <summary>
	/// Index into _steps; Show sets it to -1 so the forced ChangePage(1) lands on page 0.
	/// </summary>
	private int _currentPage;
	/// <summary>
	/// Set by ShowRecipeDetails when a wildcard slot holds an ingredient other than the recipe's
	/// default; while set, leaving page 0 first turns the grid into a player copy.
	/// </summary>
	private bool _recipeIsModified;
	/// <summary>
	/// Recipe matching the current grid, or the player copy made from it; this can differ from
	/// ViewedRecipe, which is the template drawn behind the grid.
	/// </summary>
	private MetaRecipe _recipe;
	/// <summary>
	/// Limits the recipe scraps tip to once per opening of the menu; Hide clears it.
	/// </summary>
	private bool _recipeScrapTipShown;
	/// <summary>
	/// Stops the dragging-ingredients tip from repeating during one hold; OnVCButtonRelease clears
	/// it.
	/// </summary>
	private bool _blockDraggingIngredientsTip;
	private GameObject _jobAssignmentGroup;
	private GameObject _jobAssignmentEmployeesGroup;
	private GameObject _jobAssignmentJobsGroup;
	private UIGrid _jobsGrid;
	private UILabel _jobsNameLabel;
	private UILabel _jobsDescriptionLabel;
	private GameObject _jobsGridHighlight;
	private GameObject _sameJobsButton;
	private UIGrid _employeesGrid;
	private UILabel _employeesNameLabel;
	private UITable _statsTable;
	private GameObject _statsTableHighlight;
	private RecipePreviewBar _statBarIntelligence;
	private UILabel _statLeftTextIntelligence;
	private UILabel _statLabelIntelligence;
	private UISprite _statBarCoverIntelligence;
	private UISlicedSprite _statBarHighlightIntelligence;
	private RecipePreviewBar _statBarDexterity;
	private UILabel _statLeftTextDexterity;
	private UILabel _statLabelDexterity;
	private UISprite _statBarCoverDexterity;
	private UISlicedSprite _statBarHighlightDexterity;
	private RecipePreviewBar _statBarPatience;
	private UILabel _statLeftTextPatience;
	private UILabel _statLabelPatience;
	private UISprite _statBarCoverPatience;
	private UISlicedSprite _statBarHighlightPatience;
	/// <summary>
	/// Button of a recipe list item that the recipe-view tutorial step spotlights; PopulateRecipes
	/// records it only while it is still null.
	/// </summary>
	private GameObject _availableRecipeButton;
	/// <summary>
	/// The three pools are reused across repopulations; every populate call releases all items
	/// first and then draws items back out.
	/// </summary>
	private InstancePool<IngredientListItem> _ingredientListItemPool;
	private InstancePool<EffectListItem> _effectListItemPool;
	private InstancePool<RecipeListItem> _recipeListItemPool;
	/// <summary>
	/// Press-and-hold repeat state for the review plus and minus buttons, driven by
	/// UpdatePressAndHold.
	/// </summary>
	private GameObject _pressedButton;
	private float _pressedButtonHeldTime;
	private int _numChangesWhileHeld;
	private float _changeWhileHeldPeriod;
	/// <summary>
	/// The active tab object, compared against _leftTab and _rightTab; it may be null before the
	/// first tab switch.
	/// </summary>
	private GameObject _currentTab;
	/// <summary>
	/// Single batch object reused for every review; ChangePage refills it and BrewClicked hands it
	/// to brewing or to the queue.
	/// </summary>
	private MetaBeerBatch _reviewBatch = new MetaBeerBatch();
	/// <summary>
	/// False while a review plus or minus button is held down, so a swipe or tap cannot turn the
	/// page mid-adjustment.
	/// </summary>
	private bool _changePageEnabled = true;
	/// <summary>
	/// Lets the recipe-complete sound play once per distinct recipe; ShowRecipeDetails re-arms it
	/// when the recipe changes.
	/// </summary>
	private bool _canPlayRecipeFillSfx = true;
	/// <summary>
	/// Nine grid drop zones; index i belongs to grid number i + 1 and also to slot i of GridItemIds
	/// and requiredIngredients.
	/// </summary>
	private List<IngredientDragIconDropZone> _dropZones = new List<IngredientDragIconDropZone>();
	/// <summary>
	/// "New" badges added to recipe list items; Hide destroys them all.
	/// </summary>
	private List<GameObject> _newIcons = new List<GameObject>();
	/// <summary>
	/// Four job items in a fixed order: cleaning, mashing and boiling, fermenting, packaging (see
	/// the properties that index them).
	/// </summary>
	private List<BrewMenuJobItem> _jobItems = new List<BrewMenuJobItem>();
	private List<BrewMenuEmployeeItem> _employeeItems = new List<BrewMenuEmployeeItem>();
	/// <summary>
	/// Its length sets the page count (3), which bounds ChangePage's clamp and the "n / 3" counter
	/// in the title.
	/// </summary>
	private string[] _steps = new string[] { "Select Recipe", "Assign Jobs", "Review" };
	/// <summary>
	/// Background tint for each page, indexed by _currentPage.
	/// </summary>
	private string[] _stepColors = new string[] { "ffb656", "fff59e", "ffb656" };

	/// <summary>
	/// A right swipe goes back a page and a left swipe goes forward; Show subscribes both only
	/// outside the recipe-view tutorial step.
	/// </summary>
	void OnRightSwipe ()
	{
		ChangePage (-1);
	}

	void OnLeftSwipe ()
	{
		ChangePage (1);
	}

	/// <summary>
	/// Template recipe most recently passed to ViewRecipe; null when the grid shows no template.
	/// </summary>
	public MetaRecipe ViewedRecipe { get; private set; }

	public IngredientListItem ExpandedIngredientItem { get; set; }

	public RecipeListItem RecipeListItemBeingViewed { get; set; }

	public RecipeListItem RecipeListItemFilled { get; set; }

	public IngredientListItem IngredientItemBeingDragged { get; private set; }

	public GameObject BrewButton
	{
		get { return _brewButton; }
	}

	public GameObject CraftYieldPlusButton
	{
		get { return _craftYieldPlusButton; }
	}

	/// <summary>
	/// Set by JobItemClicked.
	/// </summary>
	public BrewMenuJobItem SelectedJobItem { get; private set; }

	public GameObject JobsGrid
	{
		get { return _jobsGrid.gameObject; }
	}

	public GameObject StatsTable
	{
		get { return _statsTable.gameObject; }
	}

	public GameObject Bg
	{
		get { return _background.gameObject; }
	}

	public override string PrefabPath
	{
		get { return "BrewMenu"; }
	}

	public void HighlightNextButton ()
	{
		Spotlight.Instance.Highlight (_nextItemButton, true, false);
	}

	/// <summary>
	/// Places a "new" badge on a list item at the item's icon position with z set to -100, and
	/// copies the item's active state so a hidden item does not show the badge; the badge is
	/// tracked for destruction in Hide.
	/// </summary>
	public void AddNewIcon (ExpandableListItem item)
	{
		GameObject icon = Utils.InstantiateGameObject ("Prefabs/Components/NewIcon");
		icon.transform.parent = item.go.transform;
		Vector3 position = item.IconTransform.localPosition;
		position.z = -100f;
		icon.transform.localPosition = position;
		NGUITools.SetActive (icon, item.go.active);
		_newIcons.Add (icon);
	}

	/// <summary>
	/// Sets all four scroll views back to drag amount zero on both axes.
	/// </summary>
	public void ResetScrollviewPositions ()
	{
		_effectsScrollview.SetDragAmountAlt (0f, 0f, false);
		_ingredientsScrollview.SetDragAmountAlt (0f, 0f, false);
		_recipesScrollview.SetDragAmountAlt (0f, 0f, false);
		_reviewEffectsScrollview.SetDragAmountAlt (0f, 0f, false);
	}

	/// <summary>
	/// Every lookup uses a child path under the prefab, so renaming or moving an object in the
	/// prefab breaks the matching line here. The method ends by deactivating the prefab until Show.
	/// </summary>
	public override void Init ()
	{
		base.Init ();
		_titleLabel = PrefabGo.transform.Find ("Title").GetComponent<UILabel> ();
		_descriptionLabel = PrefabGo.transform.Find ("DescriptionText").GetComponent<UILabel> ();
		_jobAssignmentGroup = PrefabGo.transform.Find ("JobAssignment").gameObject;
		_jobAssignmentEmployeesGroup = _jobAssignmentGroup.transform.Find ("Employees").gameObject;
		_jobAssignmentJobsGroup = _jobAssignmentGroup.transform.Find ("Jobs").gameObject;
		_jobsGrid = _jobAssignmentJobsGroup.transform.Find ("Grid").GetComponent<UIGrid> ();
		_jobsNameLabel = _jobAssignmentJobsGroup.transform.Find ("NameLabel").GetComponent<UILabel> ();
		_jobsDescriptionLabel = _jobAssignmentJobsGroup.transform.Find ("DescriptionLabel").GetComponent<UILabel> ();
		_jobsGridHighlight = _jobAssignmentJobsGroup.transform.Find ("JobsGridHighlight").gameObject;
		_sameJobsButton = _jobAssignmentJobsGroup.transform.Find ("SameJobsButton").gameObject;
		_employeesGrid = _jobAssignmentEmployeesGroup.transform.Find ("Grid").GetComponent<UIGrid> ();
		_employeesNameLabel = _jobAssignmentEmployeesGroup.transform.Find ("NameLabel").GetComponent<UILabel> ();
		_statsTable = _jobAssignmentEmployeesGroup.transform.Find ("StatsTable").GetComponent<UITable> ();
		_statsTableHighlight = _jobAssignmentEmployeesGroup.transform.Find ("StatsTableHighlight").gameObject;
		_statBarIntelligence = new RecipePreviewBar (_statsTable.transform.Find ("StatBar1").gameObject);
		_statBarDexterity = new RecipePreviewBar (_statsTable.transform.Find ("StatBar2").gameObject);
		_statBarPatience = new RecipePreviewBar (_statsTable.transform.Find ("StatBar3").gameObject);
		_statLabelIntelligence = _statBarIntelligence.Go.transform.Find ("StatNumber").GetComponent<UILabel> ();
		_statLabelDexterity = _statBarDexterity.Go.transform.Find ("StatNumber").GetComponent<UILabel> ();
		_statLabelPatience = _statBarPatience.Go.transform.Find ("StatNumber").GetComponent<UILabel> ();
		_statLeftTextIntelligence = _statBarIntelligence.Go.transform.Find ("LeftText").GetComponent<UILabel> ();
		_statLeftTextDexterity = _statBarDexterity.Go.transform.Find ("LeftText").GetComponent<UILabel> ();
		_statLeftTextPatience = _statBarPatience.Go.transform.Find ("LeftText").GetComponent<UILabel> ();
		_statBarCoverIntelligence = _statBarIntelligence.Go.transform.Find ("Cover").GetComponent<UISprite> ();
		_statBarCoverDexterity = _statBarDexterity.Go.transform.Find ("Cover").GetComponent<UISprite> ();
		_statBarCoverPatience = _statBarPatience.Go.transform.Find ("Cover").GetComponent<UISprite> ();
		_statBarHighlightIntelligence = _statBarIntelligence.Go.transform.Find ("Highlight").GetComponent<UISlicedSprite> ();
		_statBarHighlightDexterity = _statBarDexterity.Go.transform.Find ("Highlight").GetComponent<UISlicedSprite> ();
		_statBarHighlightPatience = _statBarPatience.Go.transform.Find ("Highlight").GetComponent<UISlicedSprite> ();
		_dragIcon = new IngredientDragIcon (PrefabGo.transform);
		_jobDragIcon = new JobDragIcon (PrefabGo.transform);
		// Creates four job/employee pairs. Every employee drop zone shares the single job drag
		// icon, and each VC button stores its item in Data so the hold handlers can cast it back;
		// releaseOnMoveOut is off so a drag that leaves the button does not end the hold.
		for (int i = 0; i < 4; i++) {
			_jobItems.Add (new BrewMenuJobItem (_jobsGrid.transform));
			_jobItems [i].isJobItem = true;
			_employeeItems.Add (new BrewMenuEmployeeItem (_employeesGrid.transform));
			_employeeItems [i].DropZone.SetDragIcon (_jobDragIcon);
			_employeeItems [i].DropZone.SetJobEmployeeItem (_employeeItems [i]);
			VCButtonBase button = _jobItems [i].VCButton;
			button.Data = _jobItems [i];
			button.releaseOnMoveOut = false;
			button.OnHold = OnJobVCButtonHold;
			button.OnRelease = OnVCButtonRelease;
			button = _employeeItems [i].VCButton;
			button.Data = _employeeItems [i];
			button.releaseOnMoveOut = false;
			button.OnHold = OnEmployeeVCButtonHold;
			button.OnRelease = OnVCButtonRelease;
		}
		_jobsGrid.Reposition ();
		_employeesGrid.Reposition ();
		// Per-job glow colors, later copied to employees by SameJobsButtonClicked and to the drag
		// icon highlight when a drag starts.
		CleaningJobItem.SetGlowColor ("0293fb");
		MashingBoilingJobItem.SetGlowColor ("ffcb00");
		FermentingJobItem.SetGlowColor ("ff0000");
		PackagingJobItem.SetGlowColor ("55a700");
		_prevItemButton = PrefabGo.transform.Find ("PrevItemButton").gameObject;
		_prevItemText = _prevItemButton.transform.Find ("Label").GetComponent<UILabel> ();
		_nextItemButton = PrefabGo.transform.Find ("NextItemButton").gameObject;
		_nextItemButtonBg = _nextItemButton.transform.Find ("bg").gameObject;
		_nextItemText = _nextItemButton.transform.Find ("Label").GetComponent<UILabel> ();
		_statBarDexterity.SetRange (0f, 0f, "ff00ff", "ff00ff");
		_statBarIntelligence.SetRange (0f, 0f, "ff00ff", "ff00ff");
		_statBarPatience.SetRange (0f, 0f, "ff00ff", "ff00ff");
		// Prev and Next go through the unforced ChangePage, so they obey all of its gates (drag in
		// progress, incomplete grid, unassigned jobs).
		UIEventListener.Get (_prevItemButton).onClick += go => ChangePage (-1);
		UIEventListener.Get (_nextItemButton).onClick += go => ChangePage (1);
		_effectsScrollview = PrefabGo.transform.Find ("EffectsScrollview").GetComponent<UIDraggablePanel> ();
		_effectsTable = _effectsScrollview.transform.Find ("UITable").GetComponent<UITable> ();
		_effectsTableTransform = _effectsTable.transform;
		_ingredientsScrollview = PrefabGo.transform.Find ("IngredientsScrollview").GetComponent<UIDraggablePanel> ();
		_ingredientsTable = _ingredientsScrollview.transform.Find ("UITable").GetComponent<UITable> ();
		_ingredientsTableTransform = _ingredientsTable.transform;
		_recipesScrollview = PrefabGo.transform.Find ("RecipesScrollview").GetComponent<UIDraggablePanel> ();
		_recipesTable = _recipesScrollview.transform.Find ("UITable").GetComponent<UITable> ();
		_recipesTableTransform = _recipesTable.transform;
		_noFavoritesLabel = _recipesScrollview.transform.Find ("NoFavoritesLabel").GetComponent<UILabel> ();
		_recipeGrid = PrefabGo.transform.Find ("RecipeGrid").gameObject;
		_recipeIconsGrid = PrefabGo.transform.Find ("RecipeIconsGrid").GetComponent<UIGrid> ();
		_recipeTemplateIconsGrid = PrefabGo.transform.Find ("RecipeTemplateIconsGrid").GetComponent<UIGrid> ();
		_styleLabel = PrefabGo.transform.Find ("StyleLabel").GetComponent<UILabel> ();
		_leftTabLabel = PrefabGo.transform.Find ("LeftTabLabel").GetComponent<UILabel> ();
		_rightTabLabel = PrefabGo.transform.Find ("RightTabLabel").GetComponent<UILabel> ();
		_recipeDetailsEmptyLabel = PrefabGo.transform.Find ("RecipeDetailsEmptyLabel").GetComponent<UILabel> ();
		_nameLabel = PrefabGo.transform.Find ("NameLabel").GetComponent<UILabel> ();
		_background = PrefabGo.transform.Find ("Background").gameObject;
		_editorBackground = PrefabGo.transform.Find ("EditorBackground").gameObject;
		_editorButtons = PrefabGo.transform.Find ("EditorButtons").gameObject;
		_newButton = _editorButtons.transform.Find ("NewButton").gameObject;
		_starButton = _editorButtons.transform.Find ("StarButton").gameObject;
		_starSprite = _editorButtons.transform.Find ("StarSprite").GetComponent<UISprite> ();
		_sortButton = _editorButtons.transform.Find ("SortButton/bg").gameObject;
		_sortLabel = _editorButtons.transform.Find ("SortButton/Label").GetComponent<UILabel> ();
		_leftTab = PrefabGo.transform.Find ("EditorBackground/LeftTab").GetComponent<UISprite> ();
		_rightTab = PrefabGo.transform.Find ("EditorBackground/RightTab").GetComponent<UISprite> ();
		UIEventListener.Get (_newButton).onClick += NewButtonClicked;
		UIEventListener.Get (_starButton).onClick += StarButtonClicked;
		UIEventListener.Get (_sortButton).onClick += SortButtonClicked;
		UIEventListener.Get (_leftTab.gameObject).onClick += TabClicked;
		UIEventListener.Get (_rightTab.gameObject).onClick += TabClicked;
		UIEventListener.Get (_sameJobsButton).onClick += SameJobsButtonClicked;
		_ingredientListItemPool = new InstancePool<IngredientListItem> ();
		_effectListItemPool = new InstancePool<EffectListItem> ();
		_recipeListItemPool = new InstancePool<RecipeListItem> ();
		// Grid numbers run 1 to 9 to match the child names; each drop zone also picks up its glow,
		// template sprite, label and chosen sprite from the grids under the same number.
		for (int gridNumber = 1; gridNumber < 10; gridNumber++) {
			_dropZones.Add (PrefabGo.transform.Find (string.Format ("RecipeGrid/{0}/square", gridNumber)).GetComponent<IngredientDragIconDropZone> ());
			_dropZones [gridNumber - 1].glowSprite = _recipeGrid.transform.Find (string.Format ("{0}/glow", gridNumber)).GetComponent<UISprite> ();
			_dropZones [gridNumber - 1].templateSprite = _recipeTemplateIconsGrid.transform.Find (string.Format ("{0}", gridNumber)).GetComponent<UISprite> ();
			_dropZones [gridNumber - 1].label = _recipeIconsGrid.transform.Find (string.Format ("{0}/label", gridNumber)).GetComponent<UILabel> ();
			_dropZones [gridNumber - 1].chosenSprite = _recipeIconsGrid.transform.Find (string.Format ("{0}/{0}", gridNumber)).GetComponent<UISprite> ();
			_dropZones [gridNumber - 1].gridNumber = gridNumber;
			_dropZones [gridNumber - 1].SetDragIcon (_dragIcon);
		}
		_reviewGo = PrefabGo.transform.Find ("Review").gameObject;
		_craftYieldPlusButton = _reviewGo.transform.Find ("CraftItemYield/PlusButton").gameObject;
		_craftYieldMinusButton = _reviewGo.transform.Find ("CraftItemYield/MinusButton").gameObject;
		_craftYieldAmountLabel = _reviewGo.transform.Find ("CraftItemYield/Amount").GetComponent<UILabel> ();
		_craftYieldDescLabel = _reviewGo.transform.Find ("CraftItemYield/Desc").GetComponent<UILabel> ();
		_craftSpeedPlusButton = _reviewGo.transform.Find ("CraftItemSpeed/PlusButton").gameObject;
		_craftSpeedMinusButton = _reviewGo.transform.Find ("CraftItemSpeed/MinusButton").gameObject;
		_craftSpeedAmountLabel = _reviewGo.transform.Find ("CraftItemSpeed/Amount").GetComponent<UILabel> ();
		_craftSpeedDescLabel = _reviewGo.transform.Find ("CraftItemSpeed/Desc").GetComponent<UILabel> ();
		_craftQualityPlusButton = _reviewGo.transform.Find ("CraftItemQuality/PlusButton").gameObject;
		_craftQualityMinusButton = _reviewGo.transform.Find ("CraftItemQuality/MinusButton").gameObject;
		_craftQualityAmountLabel = _reviewGo.transform.Find ("CraftItemQuality/Amount").GetComponent<UILabel> ();
		_craftQualityDescLabel = _reviewGo.transform.Find ("CraftItemQuality/Desc").GetComponent<UILabel> ();
		_reviewInstructionsLabel = _reviewGo.transform.Find ("HintLabel").GetComponent<UILabel> ();
		_reviewCraftPointsRemainingLabel = _reviewGo.transform.Find ("PointsRemainingLabel").GetComponent<UILabel> ();
		_reviewEffectsScrollview = _reviewGo.transform.Find ("ReviewEffectsScrollview").GetComponent<UIDraggablePanel> ();
		_reviewEffectsTable = _reviewEffectsScrollview.transform.Find ("UITable").GetComponent<UITable> ();
		_reviewEffectsTableTransform = _reviewEffectsTable.transform;
		_brewButton = _reviewGo.transform.Find ("BrewButton").gameObject;
		_brewButtonSprite = _brewButton.transform.Find ("Background").GetComponent<UISprite> ();
		_brewButtonUIButtonColor = _brewButton.GetComponent<UIButtonColor> ();
		// Each craft plus or minus button gets both onClick for a single step and onPress, which
		// starts or stops the hold repeat in UpdatePressAndHold.
		UIEventListener.Get (_brewButton).onClick += BrewClicked;
		UIEventListener.Get (_craftQualityMinusButton).onClick += ReviewMinusButtonClicked;
		UIEventListener.Get (_craftSpeedMinusButton).onClick += ReviewMinusButtonClicked;
		UIEventListener.Get (_craftYieldMinusButton).onClick += ReviewMinusButtonClicked;
		UIEventListener.Get (_craftQualityPlusButton).onClick += ReviewPlusButtonClicked;
		UIEventListener.Get (_craftSpeedPlusButton).onClick += ReviewPlusButtonClicked;
		UIEventListener.Get (_craftYieldPlusButton).onClick += ReviewPlusButtonClicked;
		UIEventListener.Get (_craftQualityMinusButton).onPress += ReviewButtonPressed;
		UIEventListener.Get (_craftQualityPlusButton).onPress += ReviewButtonPressed;
		UIEventListener.Get (_craftSpeedMinusButton).onPress += ReviewButtonPressed;
		UIEventListener.Get (_craftSpeedPlusButton).onPress += ReviewButtonPressed;
		UIEventListener.Get (_craftYieldMinusButton).onPress += ReviewButtonPressed;
		UIEventListener.Get (_craftYieldPlusButton).onPress += ReviewButtonPressed;
		NGUITools.SetActive (PrefabGo, false);
	}

	// Job Assignment ///////////////////////////////////////////////////////////////////////////////////////////////////

	public void EmployeeItemClicked (BrewMenuEmployeeItem item)
	{
		foreach (BrewMenuEmployeeItem employeeItem in _employeeItems) {
			employeeItem.Selected = false;
		}
		item.Selected = true;
		ShowEmployeeDetails (item.Employee);
	}

	/// <summary>
	/// Counts employees whose AssignedJobItem is set, from zero to four.
	/// </summary>
	public int NumEmployeeItemsAssigned
	{
		get {
			int count = 0;
			for (int i = 0; i < _employeeItems.Count; i++) {
				if (_employeeItems [i].AssignedJobItem != null) {
					count++;
				}
			}
			return count;
		}
	}

	/// <summary>
	/// Keeps a single job selection and shows which stats the job uses: cleaning uses patience,
	/// mashing and boiling use dexterity and intelligence, fermenting uses intelligence and
	/// patience, and any other job type is treated as packaging, which uses dexterity.
	/// </summary>
	public void JobItemClicked (BrewMenuJobItem item)
	{
		foreach (BrewMenuJobItem jobItem in _jobItems) {
			jobItem.Selected = false;
		}
		item.Selected = true;
		SelectedJobItem = item;
		bool usesDexterity = false;
		bool usesIntelligence = false;
		bool usesPatience = false;
		if (item.JobType == EBatchState.Cleaning) {
			_jobsNameLabel.text = "Cleaning";
			_jobsDescriptionLabel.text = kJobDescriptionCleaning;
			usesPatience = true;
		} else if (item.JobType == EBatchState.MashingBoiling) {
			_jobsNameLabel.text = "Mashing and Boiling";
			_jobsDescriptionLabel.text = kJobDescriptionMashingBoiling;
			usesDexterity = true;
			usesIntelligence = true;
		} else if (item.JobType == EBatchState.Fermenting) {
			_jobsNameLabel.text = "Fermenting";
			_jobsDescriptionLabel.text = kJobDescriptionFermenting;
			usesIntelligence = true;
			usesPatience = true;
		} else {
			_jobsNameLabel.text = "Packaging";
			_jobsDescriptionLabel.text = kJobDescriptionPackaging;
			usesDexterity = true;
		}
		// Stats the job does not use get the cover sprite, a faded outline and label (alpha 0.35)
		// and no highlight.
		Color activeEffectColor = new Color (0.1f, 0.1f, 0.1f, 1f);
		Color inactiveEffectColor = new Color (0.1f, 0.1f, 0.1f, 0.35f);
		_statBarCoverDexterity.enabled = !usesDexterity;
		_statLabelDexterity.effectColor = usesDexterity ? activeEffectColor : inactiveEffectColor;
		_statLeftTextDexterity.alpha = usesDexterity ? 1f : 0.35f;
		_statBarHighlightDexterity.enabled = usesDexterity;
		_statBarCoverIntelligence.enabled = !usesIntelligence;
		_statLabelIntelligence.effectColor = usesIntelligence ? activeEffectColor : inactiveEffectColor;
		_statLeftTextIntelligence.alpha = usesIntelligence ? 1f : 0.35f;
		_statBarHighlightIntelligence.enabled = usesIntelligence;
		_statBarCoverPatience.enabled = !usesPatience;
		_statLabelPatience.effectColor = usesPatience ? activeEffectColor : inactiveEffectColor;
		_statLeftTextPatience.alpha = usesPatience ? 1f : 0.35f;
		_statBarHighlightPatience.enabled = usesPatience;
	}

	/// <summary>
	/// The index i addresses both four-item lists, so staffIds must have no more than four entries;
	/// only job items up to the staff count are reset to available with no employee.
	/// </summary>
	private void PopulateEmployeeTable ()
	{
		for (int i = 0; i < FizMain.User.staffIds.Length; i++) {
			_employeeItems [i].PopulateEmployee (FizMain.User.staffIds [i]);
			_employeeItems [i].AssignJobFromJobItem (null);
			_jobItems [i].JobIsAvailable = true;
			_jobItems [i].EmployeeDoingJob = null;
		}
	}

	/// <summary>
	/// Steps the sort through values 0 to 5 and wraps, so 5 becomes 6 and then 0. The else branch
	/// covers the last value (style descending). It then rebuilds the list and scrolls it back to
	/// the top.
	/// </summary>
	private void SortButtonClicked (GameObject g)
	{
		Audio.Instance.PlaySfx ("tick");
		int sort = (int)_sort;
		sort++;
		if (sort > 5) {
			sort = 0;
		}
		_sort = (ERecipeListSort)sort;
		if (_sort == ERecipeListSort.DateAsc) {
			_sortLabel.text = "Date\nA->Z";
		} else if (_sort == ERecipeListSort.DateDesc) {
			_sortLabel.text = "Date\nZ->A";
		} else if (_sort == ERecipeListSort.NameAsc) {
			_sortLabel.text = "Name\nA->Z";
		} else if (_sort == ERecipeListSort.NameDesc) {
			_sortLabel.text = "Name\nZ->A";
		} else if (_sort == ERecipeListSort.StyleAsc) {
			_sortLabel.text = "Style\nA->Z";
		} else {
			_sortLabel.text = "Style\nZ->A";
		}
		PopulateRecipes ();
		_recipesScrollview.ResetPositionAlt ();
	}

	/// <summary>
	/// The view mode is stored on the user and the player data is marked dirty so it persists. The
	/// list refreshes immediately only when the recipes tab is active; otherwise the next switch to
	/// that tab repopulates it.
	/// </summary>
	private void StarButtonClicked (GameObject g)
	{
		Audio.Instance.PlaySfx ("tick");
		if (FizMain.User.brewMenuRecipeView == EBrewMenuRecipeView.Default) {
			FizMain.User.brewMenuRecipeView = EBrewMenuRecipeView.Favorites;
			NotificationBanner.Instance.Show ("Hiding non-favorite recipes.", 1f, null);
		} else {
			FizMain.User.brewMenuRecipeView = EBrewMenuRecipeView.Default;
			NotificationBanner.Instance.Show ("Showing all Recipes.", 1f, null);
		}
		MetaPlayerManager.Instance.Dirty = true;
		if (_currentTab == _leftTab.gameObject) {
			PopulateRecipes ();
			_recipesScrollview.ResetPositionAlt ();
			UpdateStar ();
		}
	}

	/// <summary>
	/// Shows a blank star for the default view and a filled star for favorites, re-applies a 40x40
	/// scale after the sprite change, and shows the no-favorites label whenever the last populate
	/// added nothing.
	/// </summary>
	private void UpdateStar ()
	{
		_starSprite.spriteName = FizMain.User.brewMenuRecipeView == EBrewMenuRecipeView.Default ? "star_blank" : "star_filled";
		_starSprite.transform.localScale = new Vector3 (40f, 40f, 1f);
		_noFavoritesLabel.gameObject.active = !_recipesInList;
	}

	private void NewButtonClicked (GameObject g)
	{
		Audio.Instance.PlaySfx ("tick");
		ClearRecipeSelection ();
	}

	/// <summary>
	/// Clears both the filled and viewed list items, then calls Update on the previously viewed
	/// item so it redraws as unselected. ViewRecipe(null) then empties the templates and the placed
	/// ingredients.
	/// </summary>
	public void ClearRecipeSelection ()
	{
		RecipeListItemFilled = null;
		RecipeListItem previouslyViewed = RecipeListItemBeingViewed;
		RecipeListItemBeingViewed = null;
		if (previouslyViewed != null) {
			previouslyViewed.Update ();
		}
		ViewRecipe (null);
	}

	/// <summary>
	/// Gives each employee the job it did last, with per-employee sounds muted during the bulk
	/// assignment. allAssigned stays true only if every employee had one of the four jobs last; the
	/// full chime plays in that case, and a softer one plays if only some were assigned.
	/// </summary>
	private void SameJobsButtonClicked (GameObject g)
	{
		bool anyAssigned = false;
		bool allAssigned = true;
		BrewMenuEmployeeItem.sfxEnabled = false;
		foreach (BrewMenuEmployeeItem employeeItem in _employeeItems) {
			if (employeeItem.Employee.lastJob == EBatchState.Cleaning) {
				employeeItem.AssignJobFromJobItem (CleaningJobItem);
				employeeItem.SetGlowColor (CleaningJobItem.GlowColor);
				CleaningJobItem.JobIsAvailable = false;
				anyAssigned = true;
			} else if (employeeItem.Employee.lastJob == EBatchState.MashingBoiling) {
				employeeItem.AssignJobFromJobItem (MashingBoilingJobItem);
				employeeItem.SetGlowColor (MashingBoilingJobItem.GlowColor);
				MashingBoilingJobItem.JobIsAvailable = false;
				anyAssigned = true;
			} else if (employeeItem.Employee.lastJob == EBatchState.Fermenting) {
				employeeItem.AssignJobFromJobItem (FermentingJobItem);
				employeeItem.SetGlowColor (FermentingJobItem.GlowColor);
				FermentingJobItem.JobIsAvailable = false;
				anyAssigned = true;
			} else if (employeeItem.Employee.lastJob == EBatchState.Packaging) {
				employeeItem.AssignJobFromJobItem (PackagingJobItem);
				employeeItem.SetGlowColor (PackagingJobItem.GlowColor);
				PackagingJobItem.JobIsAvailable = false;
				anyAssigned = true;
			} else {
				allAssigned = false;
			}
		}
		BrewMenuEmployeeItem.sfxEnabled = true;
		if (allAssigned) {
			Audio.Instance.PlaySfx ("notification_2", 1f, 0f, false);
		} else if (anyAssigned) {
			Audio.Instance.PlaySfx ("notification_1", 0.75f, 0f, false);
		}
	}

	/// <summary>
	/// _currentTab is set to the opposite tab first so TabClicked's same-tab early return cannot
	/// skip the refresh. SFX volume is zeroed around the call to silence the page-turn sound and
	/// then restored. For example, ForceTab(left) while left is current still repopulates the
	/// recipe list.
	/// </summary>
	private void ForceTab (GameObject g)
	{
		float sfxVolume = OptionsManager.Instance.sfxVolume;
		OptionsManager.Instance.sfxVolume = 0f;
		if (g == _leftTab.gameObject) {
			_currentTab = _rightTab.gameObject;
		} else {
			_currentTab = _leftTab.gameObject;
		}
		_forcingTab = true;
		TabClicked (g);
		_forcingTab = false;
		OptionsManager.Instance.sfxVolume = sfxVolume;
	}

	/// <summary>
	/// A null argument is handled like the left tab, which covers the ForceTab(_currentTab) call
	/// from ChangePage before any tab has been chosen. The left tab shows recipes and the right tab
	/// shows ingredients.
	/// </summary>
	private void TabClicked (GameObject g)
	{
		if (_currentTab == g) {
			return;
		}
		Audio.Instance.PlaySfx ("page_turn_short", 0.8f, 0.1f, false);
		if (g == _leftTab.gameObject || g == null) {
			_leftTab.color = Color.white;
			_rightTab.color = NGUITools.ParseColor ("b9b9b9");
			NGUITools.SetActive (_ingredientsScrollview.gameObject, false);
			NGUITools.SetActive (_recipesScrollview.gameObject, true);
			PopulateRecipes ();
			UpdateStar ();
		} else {
			_leftTab.color = NGUITools.ParseColor ("b9b9b9");
			_rightTab.color = Color.white;
			NGUITools.SetActive (_ingredientsScrollview.gameObject, true);
			NGUITools.SetActive (_recipesScrollview.gameObject, false);
			PopulateIngredients ();
			// Calls Update on every pooled ingredient item so their displayed state is refreshed
			// as well.
			_ingredientListItemPool.ForEach (x => x.Update ());
			if (!_forcingTab) {
				MetaTipManager.Instance.ShowTip ("ingredientsTab");
			}
		}
		// Tab labels copy the tint of their tab: white when active, grey when inactive.
		_leftTabLabel.color = _leftTab.color;
		_rightTabLabel.color = _rightTab.color;
		_currentTab = g;
	}

	/// <summary>
	/// Views and fills the recipe, then looks up its list item; the lookup gives null when the
	/// recipe is not in the current list, for example when the favorites filter hides it. When an
	/// item is found, it becomes the only expanded item.
	/// </summary>
	public void ForceViewAndFillOfRecipe (MetaRecipe recipe)
	{
		RecipeListItem previouslyViewed = RecipeListItemBeingViewed;
		ViewRecipe (recipe);
		FillRecipe (recipe);
		RecipeListItemFilled = RecipeListItemBeingViewed = _recipeListItemPool.GetItem (x => x.Recipe == recipe);
		if (RecipeListItem.ExpandedItem != null) {
			RecipeListItem.ExpandedItem.SetExpanded (false);
		}
		if (RecipeListItemFilled != null) {
			RecipeListItemFilled.SetExpanded (true);
			RecipeListItem.ExpandedItem = RecipeListItemFilled;
			RecipeListItemFilled.Update ();
		}
		if (previouslyViewed != null) {
			previouslyViewed.Update ();
		}
	}

	/// <summary>
	/// A required ingredient id of 0 marks an empty slot. Templates take the recipe's lock state,
	/// and placed ingredients are cleared so only the template shows.
	/// </summary>
	public void ViewRecipe (MetaRecipe recipe)
	{
		ViewedRecipe = recipe;
		for (int i = 0; i < 9; i++) {
			MetaItem item = null;
			if (recipe != null && recipe.requiredIngredients [i] != 0) {
				item = MetaItemManager.Instance.Get (recipe.requiredIngredients [i]);
			}
			_dropZones [i].SetTemplateItem (item, recipe == null ? false : recipe.Locked);
			_dropZones [i].SetItem (null);
		}
		ShowRecipeDetails (recipe);
	}

	/// <summary>
	/// Clears the grid, then places each required ingredient the player owns and counts the ones
	/// they lack per item. Each slot only checks quantityOwned &gt; 0, so an item owned once fills
	/// every slot that asks for it. If some are missing, the purchase modal opens instead of
	/// evaluating; the owned ones stay placed.
	/// </summary>
	public void FillRecipe (MetaRecipe recipe)
	{
		Dictionary<MetaItem, int> missingIngredients = new Dictionary<MetaItem, int> ();
		foreach (IngredientDragIconDropZone dropZone in _dropZones) {
			dropZone.SetItem (null);
		}
		for (int i = 0; i < 9; i++) {
			MetaItem item = null;
			if (recipe != null && recipe.requiredIngredients [i] != 0) {
				item = MetaItemManager.Instance.Get (recipe.requiredIngredients [i]);
			}
			if (item == null || item.quantityOwned > 0) {
				_dropZones [i].SetItem (item);
			} else if (missingIngredients.ContainsKey (item)) {
				missingIngredients [item]++;
			} else {
				missingIngredients.Add (item, 1);
			}
		}
		if (missingIngredients.Count > 0) {
			PurchaseIngredientsModal.Instance.Show ();
			PurchaseIngredientsModal.Instance.Populate (missingIngredients, recipe);
		} else {
			EvaluateRecipe ();
		}
	}

	/// <summary>
	/// The grid counts as filled only when it matches a recipe whose id is not 0.
	/// </summary>
	private bool EditorRecipeIsFilled
	{
		get {
			MetaRecipe match = MetaRecipeManager.Instance.MatchRecipe (GridItemIds);
			return match != null && match.id != 0;
		}
	}

	/// <summary>
	/// Rebuilds the effects list and the labels for the given recipe (null for an unmatched grid),
	/// updates Next, and plays the completion sound once per recipe.
	/// </summary>
	private void ShowRecipeDetails (MetaRecipe recipe)
	{
		_effectListItemPool.ReleaseAll ();
		if (_recipe != recipe) {
			// && binds tighter than ||, so the sound is re-armed when either recipe is null, or
			// when neither recipe is a copy of the other. For example, moving from recipe 12 to a
			// player copy with copiedFromId 12 keeps it silent.
			if (_recipe == null || recipe == null || _recipe.id != recipe.copiedFromId && recipe.id != _recipe.copiedFromId) {
				_canPlayRecipeFillSfx = true;
			}
		}
		_recipe = recipe;
		UpdateNextButtonState ();
		if (EditorRecipeIsFilled && _canPlayRecipeFillSfx) {
			Audio.Instance.PlaySfx ("notification_2", 1f, 0f, false);
			_canPlayRecipeFillSfx = false;
		}
		if (recipe == null) {
			_styleLabel.text = "Invalid Combination";
			_recipeDetailsEmptyLabel.text = "Load a recipe or try to discover your own by dragging ingredients to the grid above.\n\nIf the combination is correct, a recipe will appear.";
		} else {
			// A hidden recipe still shows its style if it is a player copy (copiedFromId is not
			// -1).
			if (recipe.Visible || recipe.copiedFromId != -1) {
				_styleLabel.text = recipe.GetStyle ().Name;
			} else {
				_styleLabel.text = "Style Unknown";
			}
			_recipeDetailsEmptyLabel.text = string.Empty;
			// Starts from the recipe's inherent effects; only wildcard slots (global or limited to
			// a type) that hold an ingredient add that ingredient's effects.
			List<int> effectIds = new List<int> (recipe.inherentEffects);
			List<int> gridItemIds = GridItemIds;
			for (int slot = 0; slot < gridItemIds.Count; slot++) {
				EItemType wildcardType = recipe.GetSlotWildcardType (slot);
				if (recipe.SlotIsGlobalWildcard (slot) || wildcardType != EItemType.Unknown) {
					if (gridItemIds [slot] != 0) {
						effectIds.AddRange (MetaItemManager.Instance.Get (gridItemIds [slot]).effectIds);
						// This is the only place the modified flag is set; EvaluateRecipe clears
						// it before calling in here.
						if (gridItemIds [slot] != recipe.requiredIngredients [slot]) {
							_recipeIsModified = true;
						}
					}
				}
			}
			List<MetaEffect> effects = new List<MetaEffect> ();
			foreach (int effectId in effectIds) {
				MetaEffect effect = MetaEffectManager.Instance.Get (effectId);
				// Effect ids the effect manager does not know are skipped.
				if (effect != null) {
					effects.Add (effect);
				}
			}
			// Effects are ordered by ascending sortOrderZeroIsFirst.
			effects.Sort ((x, y) => x.sortOrderZeroIsFirst.CompareTo (y.sortOrderZeroIsFirst));
			int index = 0;
			foreach (MetaEffect effect in effects) {
				EffectListItem listItem = _effectListItemPool.GetItem ();
				if (!listItem.Init (_effectsTableTransform, _effectsTable)) {
					listItem.ParentTo (_effectsTableTransform, _effectsTable);
				}
				listItem.Scrollview = _effectsScrollview;
				listItem.Populate (effect);
				listItem.Update ();
				// Zero-padded names such as EffectListItem007 keep name order equal to list order.
				listItem.go.name = string.Format ("EffectListItem{0:D3}", index);
				index++;
			}
		}
		_nameLabel.text = GetRecipeTitle ();
		_effectsTable.Reposition ();
		_effectsScrollview.ResetPosition ();
		UpdateTopBarTitleText ();
	}

	/// <summary>
	/// Always returns one entry per drop zone (nine), in grid order, with 0 for an empty slot; this
	/// list is the key used for recipe matching.
	/// </summary>
	public List<int> GridItemIds
	{
		get {
			List<int> ids = new List<int> ();
			foreach (IngredientDragIconDropZone dropZone in _dropZones) {
				if (dropZone.Item != null) {
					ids.Add (dropZone.Item.id);
				} else {
					ids.Add (0);
				}
			}
			return ids;
		}
	}

	/// <summary>
	/// Re-matches the grid from scratch. A locked recipe that is not player-made gets unlocked on a
	/// match: it becomes visible, is dated with the current month, is flagged as new, and is saved.
	/// The list is then rebuilt, a banner is shown and challenges are re-checked.
	/// </summary>
	public void EvaluateRecipe ()
	{
		_recipeIsModified = false;
		MetaRecipe match = MetaRecipeManager.Instance.MatchRecipe (GridItemIds);
		if (match != null && match.Locked && !match.PlayerCreated) {
			match.Visible = true;
			match.Locked = false;
			match.sortOrderZeroIsFirst = Mathf.RoundToInt (FizMain.User.GetMonths ());
			match.isNewToUser = true;
			MetaRecipeManager.Instance.Dirty = true;
			SaveManager.Instance.SaveWhenAppropriate ();
			PopulateRecipes ();
			NotificationBanner.Instance.Show (string.Format ("New Recipe: {0} Discovered!", match.Name));
			MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeRecipe> (new object[0]);
		}
		ShowRecipeDetails (match);
		// When the grid now matches a different original recipe than the one being viewed, the
		// view switches to it. That call refills the grid and evaluates again, but then
		// ViewedRecipe equals the match, so the recursion stops after one step.
		if (ViewedRecipe != null && match != null && match.copiedFromId == -1 && ViewedRecipe.id != match.id) {
			ForceViewAndFillOfRecipe (match);
		}
	}

	/// <summary>
	/// Does nothing while the menu is hidden. If a batch is already brewing or waiting in the
	/// holding area, the review batch is queued, either directly or through a confirmation modal
	/// depending on the option. Otherwise the menu closes and brewing starts.
	/// </summary>
	private void BrewClicked (GameObject go)
	{
		if (!Visible) {
			return;
		}
		if (MetaBeerBatchManager.HoldingAreaBatch != null || BrewingManager.Instance.currentBatch != null) {
			if (OptionsManager.Instance.skipEnqueueBatchPrompt) {
				BrewingManager.Instance.EnqueueBatch (_reviewBatch, UIManager.Instance.PreviousMenu);
			} else {
				EnqueueBatchModal.Instance.Populate (_reviewBatch);
				EnqueueBatchModal.Instance.Show ();
			}
			return;
		}
		Done ();
		BrewingManager.Instance.BrewRecipe (_reviewBatch);
		// Completing this tutorial step also turns the game clock on.
		if (TutorialManager.Instance.SessionTutorialStep == ETutorialStep.ClickToStartBrewing) {
			FizMain.Instance.GameClockEnabled = true;
			TutorialManager.Instance.Advance ();
		}
	}

	/// <summary>
	/// These four properties depend on the creation order in Init and on the PopulateJob calls in
	/// Show.
	/// </summary>
	public BrewMenuJobItem CleaningJobItem
	{
		get { return _jobItems [0]; }
	}

	private BrewMenuJobItem MashingBoilingJobItem
	{
		get { return _jobItems [1]; }
	}

	private BrewMenuJobItem FermentingJobItem
	{
		get { return _jobItems [2]; }
	}

	private BrewMenuJobItem PackagingJobItem
	{
		get { return _jobItems [3]; }
	}

	/// <summary>
	/// Each of these ids is -1 when no employee holds the job.
	/// </summary>
	private int CleanerId
	{
		get { return CleaningJobItem.EmployeeDoingJob == null ? -1 : CleaningJobItem.EmployeeDoingJob.id; }
	}

	private int MasherBoilerId
	{
		get { return MashingBoilingJobItem.EmployeeDoingJob == null ? -1 : MashingBoilingJobItem.EmployeeDoingJob.id; }
	}

	private int FermenterId
	{
		get { return FermentingJobItem.EmployeeDoingJob == null ? -1 : FermentingJobItem.EmployeeDoingJob.id; }
	}

	private int PackagerId
	{
		get { return PackagingJobItem.EmployeeDoingJob == null ? -1 : PackagingJobItem.EmployeeDoingJob.id; }
	}

	/// <summary>
	/// Order matters here: the staff and job reset happens before the jobs are repopulated, and a
	/// job and an employee are selected so both panels show data. _currentPage = -1 followed by a
	/// forced ChangePage(1) lands on page 0 and skips the gates an empty grid would fail.
	/// </summary>
	public override void Show (EAnimationStyle style)
	{
		base.Show (style);
		NGUITools.SetActive (_dragIcon.go, false);
		_changePageEnabled = true;
		PopulateEmployeeTable ();
		ResetCraftPoints ();
		CleaningJobItem.PopulateJob (EBatchState.Cleaning);
		MashingBoilingJobItem.PopulateJob (EBatchState.MashingBoiling);
		FermentingJobItem.PopulateJob (EBatchState.Fermenting);
		PackagingJobItem.PopulateJob (EBatchState.Packaging);
		JobItemClicked (CleaningJobItem);
		EmployeeItemClicked (_employeeItems [0]);
		_currentPage = -1;
		ChangePage (1, true);
		ForceTab (_leftTab.gameObject);
		// During the recipe-view tutorial step, the recipe button to spotlight may not exist yet.
		// If no unavailable list item is found either, Show retries after 0.05 s while the counter
		// stays below 30; past that, it exits the game, deletes the loaded save and shows an error
		// dialog.
		if (TutorialManager.Instance.SessionTutorialStep == ETutorialStep.RecipeView) {
			if (_availableRecipeButton == null) {
				RecipeListItem listItem = _recipeListItemPool.GetItem (x => !x.Available);
				if (listItem != null) {
					_availableRecipeButton = listItem.ButtonGo;
					if (_availableRecipeButton != null) {
						Debug.LogWarning ("Found Available Recipe Button via failsafe.");
					}
				}
			}
			if (_availableRecipeButton == null) {
				_failureToFindAvailableRecipe++;
				if (_failureToFindAvailableRecipe < 30) {
					Utils.CallLater (Show, 0.05f);
					_failureToFindAvailableRecipe++;
				} else {
					int loadedPid = SaveManager.Instance.LoadedPid;
					FizMain.Instance.ExitGame ();
					SaveManager.Instance.Unload ();
					SaveManager.Instance.Delete (loadedPid);
					MenuBaseSingleton<TitleScreenMenu>.Instance.Populate ();
					Log.Error ("Failed to Find Available Recipe Button during Tutorial 30 times!");
					TutorialManager.Instance.HideTextAndSpotlight ();
					Audio.Instance.PlaySfx ("cancel");
					TutorialManager.Instance.ShowText ("An Error Occurred", "Sorry, but there was an error with the Tutorial.  Can you try a New Game again please?\n\nIf the tutorial still doesn't work, please try reinstalling the game or contacting us at support@brewery-game.example.  Sorry for the inconvenience!", UIAnchor.Side.Center, 0f, 0f, "Okay", () => TutorialManager.Instance.HideTextAndSpotlight ());
					_failureToFindAvailableRecipe = 0;
				}
				return;
			}
			Spotlight.Instance.Highlight (_availableRecipeButton, true, true);
			_failureToFindAvailableRecipe = 0;
		} else {
			// Swipe paging is subscribed only outside that tutorial step; Hide clears the handler
			// lists again.
			VCTouchController.Instance.OnLeftSwipe += OnLeftSwipe;
			VCTouchController.Instance.OnRightSwipe += OnRightSwipe;
		}
		// Warns that brewing will queue when a batch is held or already brewing.
		if (MetaBeerBatchManager.HoldingAreaBatch != null) {
			MetaTipManager.Instance.ShowTip ("cannotBrewHolding");
		} else if (BrewingManager.Instance.currentBatch != null) {
			MetaTipManager.Instance.ShowTip ("cannotBrewMultiple");
		}
		UpdateStar ();
	}

	/// <summary>
	/// Undoes what Show and browsing set up: it clears the selection and the grid, clears the swipe
	/// handlers, ends any drag, destroys the "new" badges and re-arms the per-opening tips.
	/// </summary>
	public override void Hide (EAnimationStyle style)
	{
		base.Hide (style);
		ClearRecipeSelection ();
		if (VCTouchController.Instance.OnLeftSwipe != null) {
			VCTouchController.Instance.OnLeftSwipe.Clear ();
		}
		if (VCTouchController.Instance.OnRightSwipe != null) {
			VCTouchController.Instance.OnRightSwipe.Clear ();
		}
		_dragIcon.StopDrag ();
		_jobDragIcon.StopDrag ();
		foreach (GameObject icon in _newIcons) {
			UnityEngine.Object.Destroy (icon);
		}
		_newIcons.Clear ();
		ViewRecipe (null);
		_recipeScrapTipShown = false;
		_blockDraggingIngredientsTip = false;
	}

	/// <summary>
	/// Null gives a placeholder title. A hidden original recipe shows its id, and one special
	/// recipe id has a fixed title; otherwise the recipe's own name is used.
	/// </summary>
	private string GetRecipeTitle ()
	{
		if (_recipe == null) {
			return "Incomplete Recipe";
		}
		if (!_recipe.Visible && _recipe.copiedFromId == -1) {
			if (_recipe.id == MetaRecipeManager.kMaltyMagnateRecipeId) {
				return "Igor's Mystery Recipe";
			}
			return string.Format ("Recipe #{0}", _recipe.id);
		}
		return _recipe.Name;
	}

	/// <summary>
	/// No prompt is shown: if the grid differs from the recipe, the grid is saved as a hidden
	/// player copy, the flag is cleared, and then act runs; otherwise act runs directly.
	/// </summary>
	private void PromptToSaveCurrentRecipeIfNeeded (Action act)
	{
		if (_recipeIsModified) {
			SetCurrentRecipeAsCopyOfCurrentRecipe ();
			_recipe.Visible = false;
			MetaRecipeManager.Instance.Dirty = true;
			_recipeIsModified = false;
			act ();
		} else {
			act ();
		}
	}

	/// <summary>
	/// The new player recipe copies _recipe but takes the current grid as its required ingredients,
	/// and it replaces _recipe.
	/// </summary>
	private void SetCurrentRecipeAsCopyOfCurrentRecipe ()
	{
		MetaRecipe copy = MetaRecipeManager.Instance.AddNewPlayerItem ();
		copy.CopyFrom (_recipe);
		copy.PlayerCreated = true;
		copy.requiredIngredients = GridItemIds.ToArray ();
		_recipe = copy;
	}

	/// <summary>
	/// Applies to _recipe, which must not be null. A null or empty name leaves the recipe hidden;
	/// any other name is applied and makes the recipe visible.
	/// </summary>
	public void SaveCurrentRecipeAs (string name)
	{
		if (!string.IsNullOrEmpty (name)) {
			_recipe.Name = name;
			_recipe.Visible = true;
		} else {
			_recipe.Visible = false;
		}
		MetaRecipeManager.Instance.Dirty = true;
		SaveManager.Instance.SaveWhenAppropriate ();
	}

	private void UpdateTopBarTitleText ()
	{
		// Example: on page index 1 the title reads "Brew Recipe #12    2 / 3".
		MenuBaseSingleton<TopBarMenu>.Instance.TitleText = string.Format ("Brew {0}    {1} / {2}", GetRecipeTitle (), _currentPage + 1, _steps.Length);
	}

	public void ChangePage (int direction)
	{
		ChangePage (direction, false);
	}

	/// <summary>
	/// Unless forced, nothing happens while a craft button is held, while either drag is active, or
	/// while the grid does not match a recipe. The grid check applies on every page because the
	/// grid keeps its contents. Going forward from employee selection also requires all four jobs
	/// to be assigned.
	/// </summary>
	public void ChangePage (int direction, bool force)
	{
		if (!force) {
			if (!_changePageEnabled || _dragIcon.Dragging || _jobDragIcon.Dragging || !EditorRecipeIsFilled) {
				return;
			}
		}
		if (!force && _displayType == EBrewMenuDisplay.EmployeeSelection && direction == 1 && !AllJobsAssigned) {
			return;
		}
		if (direction == 1) {
			if (TutorialManager.Instance.SessionTutorialStep == ETutorialStep.ClickBrewMenuNext || TutorialManager.Instance.SessionTutorialStep == ETutorialStep.ClickBrewMenuNext2) {
				TutorialManager.Instance.Advance ();
			}
		}
		int previousPage = _currentPage;
		_currentPage += direction;
		// Clamped to the range 0 to 2, so moving past either end changes nothing and returns
		// early.
		_currentPage = Utils.Clamp (_currentPage, 0, _steps.Length - 1);
		if (_currentPage == previousPage) {
			return;
		}
		// Leaving page 0 with a modified grid puts the page back, saves the grid as a copy, and
		// then repeats the same move; the modified flag is clear by then, so the repeat goes
		// through.
		if (previousPage == 0) {
			if (_recipeIsModified) {
				_currentPage = previousPage;
				PromptToSaveCurrentRecipeIfNeeded (() => ChangePage (direction));
				return;
			}
		} else if (previousPage == 2) {
			// Leaving the review page unhooks the hold-repeat update in case a button was still
			// held.
			FizMain.Instance.onUpdate -= UpdatePressAndHold;
		}
		// The page sound is skipped only when moving forward onto page 0, which happens only from
		// -1 in Show.
		if (direction != 1 || _currentPage != 0) {
			Audio.Instance.PlaySfx ("page_turn_short", direction, 0.1f, false);
		}
		UpdateTopBarTitleText ();
		if (_currentPage == 0) {
			_displayType = EBrewMenuDisplay.RecipeEditor;
		} else if (_currentPage == _steps.Length - 1) {
			_displayType = EBrewMenuDisplay.Review;
		} else {
			_displayType = EBrewMenuDisplay.EmployeeSelection;
		}
		NGUITools.SetActive (_effectsScrollview.gameObject, _displayType == EBrewMenuDisplay.RecipeEditor);
		NGUITools.SetActive (_ingredientsScrollview.gameObject, _displayType == EBrewMenuDisplay.RecipeEditor);
		NGUITools.SetActive (_recipesScrollview.gameObject, _displayType == EBrewMenuDisplay.RecipeEditor);
		NGUITools.SetActive (_recipeGrid, _displayType == EBrewMenuDisplay.RecipeEditor);
		NGUITools.SetActive (_recipeIconsGrid.gameObject, _displayType == EBrewMenuDisplay.RecipeEditor);
		NGUITools.SetActive (_recipeTemplateIconsGrid.gameObject, _displayType == EBrewMenuDisplay.RecipeEditor);
		NGUITools.SetActive (_styleLabel.gameObject, _displayType == EBrewMenuDisplay.RecipeEditor);
		NGUITools.SetActive (_leftTabLabel.gameObject, _displayType == EBrewMenuDisplay.RecipeEditor);
		NGUITools.SetActive (_rightTabLabel.gameObject, _displayType == EBrewMenuDisplay.RecipeEditor);
		NGUITools.SetActive (_editorBackground, _displayType == EBrewMenuDisplay.RecipeEditor);
		NGUITools.SetActive (_editorButtons, _displayType == EBrewMenuDisplay.RecipeEditor);
		NGUITools.SetActive (_recipeDetailsEmptyLabel.gameObject, _displayType == EBrewMenuDisplay.RecipeEditor);
		NGUITools.SetActive (_nameLabel.gameObject, _displayType == EBrewMenuDisplay.RecipeEditor);
		NGUITools.SetActive (_titleLabel.gameObject, _displayType != EBrewMenuDisplay.RecipeEditor);
		NGUITools.SetActive (_descriptionLabel.gameObject, _displayType == EBrewMenuDisplay.Review);
		NGUITools.SetActive (_statsTable.gameObject, _displayType == EBrewMenuDisplay.EmployeeSelection);
		NGUITools.SetActive (_jobAssignmentGroup, _displayType == EBrewMenuDisplay.EmployeeSelection);
		NGUITools.SetActive (_background, _displayType != EBrewMenuDisplay.RecipeEditor);
		NGUITools.SetActive (_reviewGo, _displayType == EBrewMenuDisplay.Review);
		MenuBaseSingleton<ScrollingBackgroundMenu>.Instance.SetTint (_stepColors [_currentPage]);
		// On the editor page the current tab is re-applied and the grid re-evaluated, so the list,
		// details and Next state are fresh.
		if (_displayType == EBrewMenuDisplay.RecipeEditor) {
			ForceTab (_currentTab);
			EvaluateRecipe ();
		} else if (_displayType == EBrewMenuDisplay.EmployeeSelection) {
			_titleLabel.text = string.Empty;
			_statsTable.repositionNow = true;
			NGUITools.SetActive (_sameJobsButton, FizMain.User.hasSameJobsAsLastBatchButton);
		} else {
			// The review page fills _reviewBatch. Its name is the count of existing batch names
			// containing "-A" plus one, padded to three digits; for example, four such batches
			// give "005-A".
			if (MetaBeerBatchManager.Instance.Count > 6 && !OptionsManager.Instance.showExtraCraftInfo) {
				MetaTipManager.Instance.ShowTip ("extraCraftPointInfo");
			}
			_titleLabel.text = _steps [_currentPage];
			_reviewBatch.Name = string.Format ("{0:D3}-A", MetaBeerBatchManager.Instance.Data.Count (x => x.Name.Contains ("-A")) + 1);
			_titleLabel.text = string.Format ("Review: {0} {1}", _reviewBatch.Name, _recipe.Name);
			_descriptionLabel.text = string.Empty;
			_reviewBatch.metaRecipeId = _recipe.id;
			_reviewBatch.monthsAtBrewStart = FizMain.User.GetMonths ();
			// Worker slots 0 to 3 follow the same job order as _jobItems, and each gets the id of
			// the employee assigned to that job.
			_reviewBatch.workers [0] = new BatchWorker ();
			BatchWorkerHelper.InitWorker (_reviewBatch.GetCleaner (), CleanerId);
			_reviewBatch.workers [1] = new BatchWorker ();
			BatchWorkerHelper.InitWorker (_reviewBatch.GetMasherBoiler (), MasherBoilerId);
			_reviewBatch.workers [2] = new BatchWorker ();
			BatchWorkerHelper.InitWorker (_reviewBatch.GetFermenter (), FermenterId);
			_reviewBatch.workers [3] = new BatchWorker ();
			BatchWorkerHelper.InitWorker (_reviewBatch.GetPackager (), PackagerId);
			_reviewBatch.InitializeBatch ();
			_effectListItemPool.ReleaseAll ();
			int index = 0;
			// The review list shows the batch's possible effects, taken after InitializeBatch has
			// run.
			foreach (MetaEffect effect in _reviewBatch.GetPossibleEffectsSorted ()) {
				EffectListItem listItem = _effectListItemPool.GetItem ();
				if (!listItem.Init (_reviewEffectsTableTransform, _reviewEffectsTable)) {
					listItem.ParentTo (_reviewEffectsTableTransform, _reviewEffectsTable);
				}
				listItem.Scrollview = _reviewEffectsScrollview;
				listItem.Populate (effect);
				listItem.Update ();
				listItem.go.name = string.Format ("EffectListItem{0:D3}", index);
				index++;
			}
			_reviewEffectsTable.Reposition ();
			UpdateReviewPage ();
		}
		StatsTableHighlightVisible = false;
		JobsGridHighlightVisible = false;
		// Prev is hidden on page 0 and shown on every later page.
		if (_currentPage - 1 < 0) {
			_prevItemText.text = string.Empty;
			NGUITools.SetActive (_prevItemButton, false);
		} else {
			_prevItemText.text = "PREV";
			NGUITools.SetActive (_prevItemButton, true);
		}
		UpdateNextButtonState ();
	}

	/// <summary>
	/// Called only from Show, so allocations survive moving between pages within one opening.
	/// </summary>
	private void ResetCraftPoints ()
	{
		_craftPointsTotal = _craftPointsRemaining = FizMain.User.GetTeamCraftTotal ();
		_reviewBatch.craftSpeed = _reviewBatch.craftQuality = _reviewBatch.craftYield = 0;
	}

	/// <summary>
	/// Brewing is allowed only when every job is assigned and exactly zero points remain. Example:
	/// total 5 with quality 2, speed 1 and yield 1 leaves 1, so Brew stays grey with no collider.
	/// </summary>
	private void UpdateReviewPage ()
	{
		_craftPointsRemaining = _craftPointsTotal - _reviewBatch.craftSpeed - _reviewBatch.craftQuality - _reviewBatch.craftYield;
		bool canBrew = AllJobsAssigned && _craftPointsRemaining == 0;
		if (canBrew) {
			_brewButtonSprite.color = Color.white;
			_brewButton.collider.enabled = true;
			_brewButtonUIButtonColor.enabled = true;
			_brewButtonUIButtonColor.defaultColor = Color.white;
			_reviewInstructionsLabel.text = string.Empty;
			if (TutorialManager.Instance.SessionTutorialStep == ETutorialStep.SpendCraftPoints) {
				TutorialManager.Instance.Advance ();
			}
		} else {
			_brewButtonSprite.color = Color.gray;
			_brewButtonUIButtonColor.defaultColor = Color.gray;
			_brewButton.collider.enabled = false;
			_brewButtonUIButtonColor.enabled = false;
			_reviewInstructionsLabel.text = "Spend all Craft points before brewing.";
		}
		_reviewCraftPointsRemainingLabel.text = _craftPointsRemaining.ToString ();
		_craftQualityAmountLabel.text = _reviewBatch.craftQuality.ToString ();
		_craftSpeedAmountLabel.text = _reviewBatch.craftSpeed.ToString ();
		_craftYieldAmountLabel.text = _reviewBatch.craftYield.ToString ();
		// Estimates start from the batch yield and 2 months times the speed multiplier. Only
		// effects with chance of at least 1 are applied, multiplicatively, and reduced yield
		// halves the result. Example: yield 100 with one certain effect of factorYield 0.9 gives
		// 90, or 45 when reduced.
		if (OptionsManager.Instance.showExtraCraftInfo) {
			_craftQualityDescLabel.text = string.Format ("Added Quality Points: {0:F0}", _reviewBatch.GetCraftAddedQuality ());
			float estimatedYield = _reviewBatch.GetYield ();
			float estimatedBrewTime = 2f * _reviewBatch.GetCraftSpeedMultiplier ();
			foreach (MetaEffect effect in _reviewBatch.GetPossibleEffectsSorted ()) {
				if (effect.chance >= 1f) {
					estimatedYield *= effect.factorYield;
					estimatedBrewTime *= effect.factorBrewTime;
				}
			}
			if (FizMain.User.reducedYieldEnabled) {
				estimatedYield *= 0.5f;
			}
			_craftYieldDescLabel.text = string.Format ("Est. Yield: {0:F0}", estimatedYield);
			_craftSpeedDescLabel.text = string.Format ("Est. Brew Time: {0:F2} Months", estimatedBrewTime);
		} else {
			_craftYieldDescLabel.text = _craftSpeedDescLabel.text = _craftQualityDescLabel.text = string.Empty;
		}
	}

	/// <summary>
	/// Held time starts at -0.3, so the first repeat comes after about 0.42 s (it must exceed
	/// 0.12). Page changes stay blocked until release.
	/// </summary>
	private void ReviewButtonPressed (GameObject go, bool pressed)
	{
		if (pressed) {
			_pressedButtonHeldTime = -0.3f;
			_numChangesWhileHeld = 0;
			_changeWhileHeldPeriod = 0.12f;
			_pressedButton = go;
			FizMain.Instance.onUpdate += UpdatePressAndHold;
			_changePageEnabled = false;
		} else {
			_pressedButton = null;
			FizMain.Instance.onUpdate -= UpdatePressAndHold;
			_changePageEnabled = true;
		}
	}

	/// <summary>
	/// Runs each frame while hooked. The while loop fires several steps in one slow frame. After
	/// more than six repeats the period shrinks by 0.02, down to a floor of 0.02 (0.12, 0.10, ...
	/// 0.02), so a long hold speeds up.
	/// </summary>
	private void UpdatePressAndHold ()
	{
		if (_pressedButton == null) {
			return;
		}
		_pressedButtonHeldTime += Time.deltaTime;
		while (_pressedButtonHeldTime > _changeWhileHeldPeriod) {
			_numChangesWhileHeld++;
			ReviewButtonClicked (_pressedButton);
			_pressedButtonHeldTime -= _changeWhileHeldPeriod;
		}
		if (_numChangesWhileHeld > 6) {
			_numChangesWhileHeld = 0;
			_changeWhileHeldPeriod = Mathf.Clamp (_changeWhileHeldPeriod - 0.02f, 0.02f, 0.12f);
		}
	}

	/// <summary>
	/// Routes by button identity; any button that is not a plus button is handled as a minus.
	/// </summary>
	private void ReviewButtonClicked (GameObject go)
	{
		if (go == _craftQualityPlusButton || go == _craftSpeedPlusButton || go == _craftYieldPlusButton) {
			ReviewPlusButtonClicked (go);
		} else {
			ReviewMinusButtonClicked (go);
		}
	}

	/// <summary>
	/// Refuses when no points remain. The sound's pitch rises from 0.75 to 1.0 as points are spent;
	/// with total 4, the first point gives 0.75 + 0.0625 = 0.8125 and the last gives 1.0.
	/// UpdateReviewPage then recomputes the remaining count from the batch.
	/// </summary>
	private void ReviewPlusButtonClicked (GameObject go)
	{
		if (_craftPointsRemaining <= 0) {
			return;
		}
		_craftPointsRemaining--;
		float pitchStep = 0.25f / _craftPointsTotal;
		Audio.Instance.PlaySfx ("notification_2", 0.75f + pitchStep * (_craftPointsTotal - _craftPointsRemaining), 0f, false);
		if (go == _craftQualityPlusButton) {
			_reviewBatch.craftQuality++;
		} else if (go == _craftSpeedPlusButton) {
			_reviewBatch.craftSpeed++;
		} else {
			_reviewBatch.craftYield++;
		}
		UpdateReviewPage ();
	}

	/// <summary>
	/// Each allocation is clamped at zero, and no sound plays when the clamp hits. The pitch uses
	/// the spent count minus one, so it matches the pitch the corresponding plus step played.
	/// </summary>
	private void ReviewMinusButtonClicked (GameObject go)
	{
		float pitchStep = 0.25f / _craftPointsTotal;
		if (go == _craftQualityMinusButton) {
			_reviewBatch.craftQuality--;
			if (_reviewBatch.craftQuality < 0) {
				_reviewBatch.craftQuality = 0;
			} else {
				Audio.Instance.PlaySfx ("notification_2", 0.75f + pitchStep * (_craftPointsTotal - _craftPointsRemaining - 1), 0f, false);
			}
		} else if (go == _craftSpeedMinusButton) {
			_reviewBatch.craftSpeed--;
			if (_reviewBatch.craftSpeed < 0) {
				_reviewBatch.craftSpeed = 0;
			} else {
				Audio.Instance.PlaySfx ("notification_2", 0.75f + pitchStep * (_craftPointsTotal - _craftPointsRemaining - 1), 0f, false);
			}
		} else {
			_reviewBatch.craftYield--;
			if (_reviewBatch.craftYield < 0) {
				_reviewBatch.craftYield = 0;
			} else {
				Audio.Instance.PlaySfx ("notification_2", 0.75f + pitchStep * (_craftPointsTotal - _craftPointsRemaining - 1), 0f, false);
			}
		}
		UpdateReviewPage ();
	}

	/// <summary>
	/// On employee selection the label and background follow AllJobsAssigned, and Next is hidden on
	/// the last page. On the editor page they follow whether the grid matches a recipe. A hidden
	/// background only looks disabled: clicks still reach ChangePage, which applies the same tests.
	/// </summary>
	public void UpdateNextButtonState ()
	{
		if (_displayType == EBrewMenuDisplay.EmployeeSelection) {
			bool allJobsAssigned = AllJobsAssigned;
			if (allJobsAssigned && TutorialManager.Instance.SessionTutorialStep == ETutorialStep.AssignAllJobs) {
				TutorialManager.Instance.Advance ();
			}
			_nextItemText.text = allJobsAssigned ? "NEXT" : "ASSIGN ALL JOBS TO CONTINUE";
			NGUITools.SetActive (_nextItemButton, true);
			NGUITools.SetActive (_nextItemButtonBg, allJobsAssigned);
		} else if (_currentPage + 1 > _steps.Length - 1) {
			_nextItemText.text = string.Empty;
			NGUITools.SetActive (_nextItemButton, false);
		} else {
			bool recipeIsFilled = EditorRecipeIsFilled;
			_nextItemText.text = recipeIsFilled ? "NEXT" : "FILL RECIPE TO CONTINUE";
			NGUITools.SetActive (_nextItemButton, true);
			NGUITools.SetActive (_nextItemButtonBg, recipeIsFilled);
		}
	}

	/// <summary>
	/// True only when all four job items have an employee.
	/// </summary>
	private bool AllJobsAssigned
	{
		get {
			if (CleaningJobItem.EmployeeDoingJob == null) {
				return false;
			}
			if (MashingBoilingJobItem.EmployeeDoingJob == null) {
				return false;
			}
			if (FermentingJobItem.EmployeeDoingJob == null) {
				return false;
			}
			if (PackagingJobItem.EmployeeDoingJob == null) {
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Only repopulates when the ingredients tab is the active one.
	/// </summary>
	public void RefreshIngredientsIfTabIsOpen ()
	{
		if (_currentTab == _rightTab.gameObject) {
			PopulateIngredients ();
		}
	}

	/// <summary>
	/// Lists ingredients grouped by type, with yeast ordered by id and other types by name, and
	/// expands only the first item. Each item's VC button carries its MetaItem so OnVCButtonHold
	/// can start a drag.
	/// </summary>
	private void PopulateIngredients ()
	{
		_ingredientListItemPool.ReleaseAll ();
		List<MetaItem> items = MetaItemManager.Instance.VisibleData.Where (x => x.IsShownInBrewMenuIngredientsList ()).ToList ();
		items.Sort ((x, y) => {
			int result = x.type.CompareTo (y.type);
			if (result != 0) {
				return result;
			}
			if (x.type == EItemType.Yeast) {
				return x.id.CompareTo (y.id);
			}
			return x.Name.CompareTo (y.Name);
		});
		bool isFirst = true;
		foreach (MetaItem item in items) {
			IngredientListItem listItem = _ingredientListItemPool.GetItem ();
			listItem.Init (_ingredientsTableTransform, _ingredientsTable);
			listItem.Scrollview = _ingredientsScrollview;
			listItem.Populate (item);
			listItem.Update ();
			if (isFirst) {
				isFirst = false;
				listItem.SetExpanded (true);
			}
			listItem.VCButton.releaseOnMoveOut = false;
			listItem.VCButton.OnHold = OnVCButtonHold;
			listItem.VCButton.OnRelease = OnVCButtonRelease;
			listItem.VCButton.Data = listItem.Item;
		}
		_ingredientsTable.Reposition ();
	}

	/// <summary>
	/// Refreshes the single item with the given id, and only while the ingredients tab is open.
	/// </summary>
	public void UpdateIngredientListItemWithMetaId (int id)
	{
		if (_currentTab != _rightTab.gameObject) {
			return;
		}
		IngredientListItem listItem = _ingredientListItemPool.GetItem (x => x.Item != null && x.Item.id == id);
		if (listItem != null) {
			listItem.Update ();
		}
	}

	/// <summary>
	/// Unlocked recipes come before locked ones, and hidden before visible (false sorts before
	/// true); ties are broken by the selected sort key. The date keys use sortOrderZeroIsFirst,
	/// which EvaluateRecipe sets to the discovery month.
	/// </summary>
	private void SortRecipeList ()
	{
		_recipeList.Sort ((x, y) => {
			int result = x.Locked.CompareTo (y.Locked);
			if (result == 0) {
				result = x.Visible.CompareTo (y.Visible);
			}
			if (result == 0) {
				if (_sort == ERecipeListSort.DateAsc) {
					result = x.sortOrderZeroIsFirst.CompareTo (y.sortOrderZeroIsFirst);
				} else if (_sort == ERecipeListSort.DateDesc) {
					result = y.sortOrderZeroIsFirst.CompareTo (x.sortOrderZeroIsFirst);
				} else if (_sort == ERecipeListSort.NameAsc) {
					result = x.Name.CompareTo (y.Name);
				} else if (_sort == ERecipeListSort.NameDesc) {
					result = y.Name.CompareTo (x.Name);
				} else if (_sort == ERecipeListSort.StyleAsc) {
					result = x.GetStyle ().Name.CompareTo (y.GetStyle ().Name);
				} else {
					result = y.GetStyle ().Name.CompareTo (x.GetStyle ().Name);
				}
			}
			return result;
		});
	}

	private void PopulateRecipes ()
	{
		_recipeListItemPool.ReleaseAll ();
		_recipesInList = false;
		if (FizMain.User.brewMenuRecipeView == EBrewMenuRecipeView.Favorites) {
			// && binds tighter than ||: the favorites view keeps favorited recipes, locked ones,
			// and hidden ones that have scraps.
			_recipeList = MetaRecipeManager.Instance.VisibleData.Where (x => x.favorited || x.Locked || x.numScraps > 0 && !x.Visible).ToList ();
		} else {
			_recipeList = MetaRecipeManager.Instance.VisibleData.ToList ();
		}
		SortRecipeList ();
		int index = 0;
		foreach (MetaRecipe recipe in _recipeList) {
			if (recipe.numScraps > 0 && !_recipeScrapTipShown) {
				MetaTipManager.Instance.ShowTip ("recipeScraps");
				_recipeScrapTipShown = true;
			}
			_recipesInList = true;
			RecipeListItem listItem = _recipeListItemPool.GetItem ();
			listItem.Init (_recipesTableTransform, _recipesTable);
			listItem.Scrollview = _recipesScrollview;
			listItem.Populate (recipe);
			listItem.Update ();
			listItem.go.name = string.Format ("RecipeListItem{0:D3}", index);
			index++;
			// RecipeListItem.ExpandedItem is static and survives repopulation, so the first item
			// is expanded only when nothing is expanded yet.
			if (RecipeListItem.ExpandedItem == null) {
				listItem.SetExpanded (true);
				RecipeListItem.ExpandedItem = listItem;
			}
			// The new flag is consumed the first time the recipe is listed, and the change is
			// saved.
			if (recipe.isNewToUser) {
				AddNewIcon (listItem);
				recipe.isNewToUser = false;
				MetaRecipeManager.Instance.Dirty = true;
				SaveManager.Instance.SaveWhenAppropriate ();
			}
			if (_availableRecipeButton == null) {
				_availableRecipeButton = listItem.Button;
			}
		}
		_recipesTable.Reposition ();
	}

	/// <summary>
	/// Ending any hold re-arms the dragging-ingredients tip.
	/// </summary>
	private void OnVCButtonRelease (VCButtonBase vcb)
	{
		_blockDraggingIngredientsTip = false;
	}

	public void SetIngredientsDraggablePanelEnabled (bool val)
	{
		_ingredientsScrollview.enabled = val;
	}

	/// <summary>
	/// Only active in the two job tutorial steps or after the tutorial is done. A drag starts once
	/// the touch is more than 10 px from its origin (100 when squared). In the first job step only
	/// cleaning can be dragged. Picking up a job removes it from the employee who held it.
	/// </summary>
	private void OnJobVCButtonHold (VCButtonBase vcb)
	{
		if (_jobDragIcon.Dragging) {
			return;
		}
		if (TutorialManager.Instance.SessionTutorialStep != ETutorialStep.AssignJob && TutorialManager.Instance.SessionTutorialStep != ETutorialStep.AssignAllJobs && TutorialManager.Instance.SessionTutorialStep != ETutorialStep.DoneNewUserTutorial) {
			return;
		}
		float dragDistanceSq = (vcb.TouchWrapper.swipeOrigin - vcb.TouchWrapper.position).sqrMagnitude;
		if (dragDistanceSq > 100f) {
			if (TutorialManager.Instance.SessionTutorialStep == ETutorialStep.AssignJob) {
				if ((vcb.Data as BrewMenuJobItem).JobType != EBatchState.Cleaning) {
					return;
				}
				Spotlight.Instance.Highlight (_employeeItems [0].GlowGo, true, false);
				Spotlight.Instance.SetSpotlightScale (new Vector2 (118f, 118f));
				TutorialManager.Instance.HideText ();
			} else if (TutorialManager.Instance.SessionTutorialStep == ETutorialStep.AssignAllJobs) {
				Spotlight.Instance.Highlight (Bg, true, false);
				Spotlight.Instance.SetSpotlightInvisible ();
				TutorialManager.Instance.HideText ();
			}
			_jobDragIcon.dropZoneHighlightColor = (vcb.Data as BrewMenuJobItem).GlowColor;
			_jobDragIcon.ShowSpriteForJob ((vcb.Data as BrewMenuJobItem).JobType);
			_jobDragIcon.StartDrag (vcb.Data, vcb.TouchWrapper, null);
			foreach (BrewMenuEmployeeItem employeeItem in _employeeItems) {
				if (employeeItem.AssignedJobItem == vcb.Data) {
					employeeItem.AssignJobFromJobItem (null);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Dragging from an employee needs an assigned job; the drag carries the employee item, so
	/// dropping it on another employee can move the job.
	/// </summary>
	private void OnEmployeeVCButtonHold (VCButtonBase vcb)
	{
		if (TutorialManager.Instance.SessionTutorialStep != ETutorialStep.AssignJob && TutorialManager.Instance.SessionTutorialStep != ETutorialStep.AssignAllJobs && TutorialManager.Instance.SessionTutorialStep != ETutorialStep.DoneNewUserTutorial) {
			return;
		}
		BrewMenuEmployeeItem employeeItem = vcb.Data as BrewMenuEmployeeItem;
		if (_jobDragIcon.Dragging || employeeItem.AssignedJobItem == null) {
			return;
		}
		float dragDistanceSq = (vcb.TouchWrapper.swipeOrigin - vcb.TouchWrapper.position).sqrMagnitude;
		if (dragDistanceSq > 100f) {
			if (TutorialManager.Instance.SessionTutorialStep == ETutorialStep.AssignJob || TutorialManager.Instance.SessionTutorialStep == ETutorialStep.AssignAllJobs) {
				TutorialManager.Instance.HideText ();
			}
			_jobDragIcon.dropZoneHighlightColor = employeeItem.GlowColor;
			_jobDragIcon.ShowSpriteForJob (employeeItem.AssignedJobItem.JobType);
			_jobDragIcon.StartDrag (vcb.Data, vcb.TouchWrapper, null);
		}
	}

	/// <summary>
	/// Only after the tutorial is done. A drag starts when this frame's motion exceeds 10 px and
	/// points mostly left (normalized x below -0.8); other motion is left to the scroll panel,
	/// which is disabled once the drag begins. Unowned items show a tip instead of dragging.
	/// </summary>
	private void OnVCButtonHold (VCButtonBase vcb)
	{
		if (_dragIcon.Dragging || TutorialManager.Instance.SessionTutorialStep != ETutorialStep.DoneNewUserTutorial) {
			return;
		}
		float deltaSq = vcb.TouchWrapper.deltaPosition.sqrMagnitude;
		Vector2 dragDirection = vcb.TouchWrapper.deltaPosition.normalized;
		if (deltaSq > 100f && dragDirection.x < -0.8f) {
			MetaItem item = vcb.Data as MetaItem;
			if (item.quantityOwned <= 0) {
				if (!_blockDraggingIngredientsTip) {
					MetaTipManager.Instance.ShowTip ("draggingIngredients");
					_blockDraggingIngredientsTip = true;
				}
				return;
			}
			_ingredientsScrollview.enabled = false;
			_dragIcon.StartDrag (vcb.Data, vcb.TouchWrapper, null);
		}
	}

	public bool StatsTableHighlightVisible
	{
		set { NGUITools.SetActive (_statsTableHighlight, value); }
	}

	public bool JobsGridHighlightVisible
	{
		set { NGUITools.SetActive (_jobsGridHighlight, value); }
	}

	/// <summary>
	/// Each stat bar fills to stat divided by StatRange; for example, dexterity 6 with a range of
	/// 10 gives 0.6.
	/// </summary>
	private void ShowEmployeeDetails (MetaEmployee employee)
	{
		_employeesNameLabel.text = employee.Name;
		int statRange = MetaEmployeeManager.StatRange;
		_statBarDexterity.Set ((float)employee.attributes.dexterity / statRange, "A0E0A9");
		_statBarIntelligence.Set ((float)employee.attributes.intelligence / statRange, "00ADA7");
		_statBarPatience.Set ((float)employee.attributes.patience / statRange, "FFEB79");
		_statLabelDexterity.text = employee.attributes.dexterity.ToString ();
		_statLabelIntelligence.text = employee.attributes.intelligence.ToString ();
		_statLabelPatience.text = employee.attributes.patience.ToString ();
	}

	/// <summary>
	/// When the two values differ, the reduction is appended in red NGUI color markup: (8, 6) gives
	/// "8 [ff0000]-2[-]".
	/// </summary>
	private string GetStatString (int num, int adjustedNum)
	{
		if (num != adjustedNum) {
			return string.Format ("{0} [ff0000]-{1}[-]", num, num - adjustedNum);
		}
		return adjustedNum.ToString ();
	}

	/// <summary>
	/// Leaves the menu through the UI manager's back navigation; BrewClicked calls it before
	/// starting a brew.
	/// </summary>
	public void Done ()
	{
		UIManager.Instance.GoBack ();
	}
}
