/*
 * Shows one employee record at a time from a list of ids, and serves for hiring candidates, for
 * viewing, renaming, re-outfitting or firing current staff, and for picking the starting
 * character. Populate fills the id list and renders page 0 through ChangePage, so it must run with
 * at least one id before Show. Show indexes the list and hooks swipe paging, and Hide clears the
 * swipes and any half-finished swap. Hiring and firing are coupled through _pendingHire and
 * _pendingFire: each flow can park its choice and send the player to the other list, and the
 * second pick completes the swap inside FireEmployee. Every completed hire or swap marks managers
 * dirty, requests a save and calls Done to leave the menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using UnityEngine;

using Talbedex;

using MetaFiz;

#region HireMenu
public class HireMenu : MenuBaseSingleton<HireMenu>
{
    // top part
    private GameObject _hireButton;
	/// <summary>
	/// Shown only when the displayed employee has pointsToSpend above zero; opens LevelUpModal.
	/// </summary>
	private GameObject _levelUpButton;
	/// <summary>
	/// Anchor the shared CharacterSprite is aligned to on every page render.
	/// </summary>
	private GameObject _portraitMarker;
    private RecipePreviewBar _statBarIntelligence;
    private UILabel _statLabelIntelligence;
    private RecipePreviewBar _statBarDexterity;
    private UILabel _statLabelDexterity;
    private RecipePreviewBar _statBarPatience;
    private UILabel _statLabelPatience;
    private RecipePreviewBar _statBarIngenuity;
    private UILabel _statLabelIngenuity;
	private RecipePreviewBar _statBarXp;
    private UILabel _hireButtonLabel;
    private UILabel _salaryLabel;
    private UILabel _descriptionLabel;
    private UILabel _nameLabel;
    private UILabel _levelLabel;
    private UILabel _specialAbilityLabel;

    // bottom part
    private GameObject _prevItemButton;
    private UILabel _prevItemText;
    private GameObject _nextItemButton;
    private UILabel _nextItemText;

    /// <summary>
    /// Index into _metaEmployeeIds; ChangePage wraps it at both ends and Populate seeds it with -1.
    /// </summary>
    private int _currentPage;
    private CharacterSprite _character;

    /// <summary>
    /// Ids shown by the pager, refilled by Populate; MetaEmployeeManager resolves them to records.
    /// </summary>
    private List<int> _metaEmployeeIds;

    private GameObject _pencilButton;
    private GameObject _hangerButton;

    /// <summary>
    /// True when the list holds hire candidates; false when it holds current staff, which turns the
    /// main button into Fire and shows the rename and outfit buttons.
    /// </summary>
    private bool _hiring;
    /// <summary>
    /// Set by the first real page turn in ChooseCharacter mode; while it is false, HireEmployee
    /// shows a tutorial tip instead of hiring.
    /// </summary>
    private bool _pageHasBeenChanged;
    /// <summary>
    /// Name label x captured in Init so staff views can put the name back after hiring views move
    /// it to the salary label's x.
    /// </summary>
    private float _nameLabelDefaultPositionX;

    /// <summary>
    /// Staff member the player chose to fire before picking a replacement; while set, a hire turns
    /// into a swap.
    /// </summary>
    private MetaEmployee _pendingFire;
    /// <summary>
    /// Candidate chosen for hire while staff was full; while set, a fire completes the swap instead
    /// of asking for a replacement.
    /// </summary>
    private MetaEmployee _pendingHire;

    #region HireMenu Functions

    #region Public Interface
    public HireMenu()
    {

    }

    /// <summary>
    /// Exposed so HireEmployee's character-choice tip can spotlight it.
    /// </summary>
    public GameObject NextButton
    {
        get { return _nextItemButton; }
    }

    public bool HireOnlyOnce
    {
        get;
        set;
    }

    /// <summary>
    /// Switches the main button to Select, hides the top bar's back and main buttons, and makes
    /// hiring add a fixed starting crew; Hide resets it to false.
    /// </summary>
    public bool ChooseCharacter
    {
        get;
        set;
    }

    public override string PrefabPath
    {
        get { return "HireMenu"; }
    }

    /// <summary>
    /// Resolves every widget by child path, so these names must match the prefab hierarchy or Find
    /// returns null and the access throws.
    /// </summary>
    public override void Init()
    {
        base.Init();

        _metaEmployeeIds = new List<int>();
        
        _levelUpButton = PrefabGo.transform.Find("LevelUpButton").gameObject;
        _portraitMarker = PrefabGo.transform.Find("PortraitMarker").gameObject;
        _nameLabel = PrefabGo.transform.Find("Title").GetComponent<UILabel>();
        _nameLabelDefaultPositionX = _nameLabel.transform.localPosition.x;
        _descriptionLabel  = PrefabGo.transform.Find("DescriptionText").GetComponent<UILabel>();
        _salaryLabel = PrefabGo.transform.Find("SalaryText").GetComponent<UILabel>();
        _levelLabel = PrefabGo.transform.Find("StatBarXp/LevelText").GetComponent<UILabel>();
        _specialAbilityLabel = PrefabGo.transform.Find("SpecialAbilityText").GetComponent<UILabel>();

        _hireButton = PrefabGo.transform.Find("HireButton").gameObject;
        _hireButtonLabel = _hireButton.transform.Find("Label").GetComponent<UILabel>();
        
        _statLabelIntelligence = PrefabGo.transform.Find("StatBar1/StatNumber").GetComponent<UILabel>();
        _statLabelDexterity = PrefabGo.transform.Find("StatBar2/StatNumber").GetComponent<UILabel>();
        _statLabelPatience = PrefabGo.transform.Find("StatBar3/StatNumber").GetComponent<UILabel>();
        _statLabelIngenuity = PrefabGo.transform.Find("StatBar4/StatNumber").GetComponent<UILabel>();
        
        _statBarIntelligence = new RecipePreviewBar(PrefabGo.transform.Find("StatBar1").gameObject);
        _statBarDexterity = new RecipePreviewBar(PrefabGo.transform.Find("StatBar2").gameObject);
        _statBarPatience = new RecipePreviewBar(PrefabGo.transform.Find("StatBar3").gameObject);
        _statBarIngenuity = new RecipePreviewBar(PrefabGo.transform.Find("StatBar4").gameObject);
        _statBarXp = new RecipePreviewBar(PrefabGo.transform.Find("StatBarXp").gameObject);
        
        _prevItemButton = PrefabGo.transform.Find("PrevItemButton").gameObject;
        _prevItemText = _prevItemButton.transform.Find("Label").GetComponent<UILabel>();
        
        _nextItemButton = PrefabGo.transform.Find("NextItemButton").gameObject;
        _nextItemText = _nextItemButton.transform.Find("Label").GetComponent<UILabel>();
        
        _pencilButton = PrefabGo.transform.Find("PencilButton").gameObject;
        _hangerButton = PrefabGo.transform.Find("HangerButton").gameObject;

        // All five bars start with an empty range; ShowEmployeeDetails fills them through Set on
        // each render.
        _statBarDexterity.SetRange(0f, 0f, "ff00ff", "ff00ff");
        _statBarIngenuity.SetRange(0f, 0f, "ff00ff", "ff00ff");
        _statBarIntelligence.SetRange(0f, 0f, "ff00ff", "ff00ff");
        _statBarPatience.SetRange(0f, 0f, "ff00ff", "ff00ff");
        _statBarXp.SetRange(0f, 0f, "ff00ff", "ff00ff");

        // Both arrows feed ChangePage, which wraps, so the buttons cycle through the list
        // endlessly.
        UIEventListener.Get(_prevItemButton).onClick+=(go)=> ChangePage(-1);
        UIEventListener.Get(_nextItemButton).onClick+=(go)=> ChangePage(1);

        UIEventListener.Get(_hireButton).onClick += HireClicked;
        UIEventListener.Get(_levelUpButton).onClick += LevelUpClicked;

        UIEventListener.Get(_pencilButton).onClick += PencilButtonClicked;
        UIEventListener.Get(_hangerButton).onClick += HangerButtonClicked;

        // One CharacterSprite is reused for every page and repopulated per employee; the bottom
        // pivot makes the alignment and scaling in ShowEmployeeDetails anchor at the sprite's
        // bottom edge.
        _character = new CharacterSprite();
        _character.Sprite.pivot = UIWidget.Pivot.Bottom;
    }
    /// <summary>
    /// Relies on Populate having run: the current page is rendered directly from
    /// _metaEmployeeIds[_currentPage].
    /// </summary>
    public override void Show(EAnimationStyle style)
    {
        TopBarMenu.Instance.BackButtonVisible = !ChooseCharacter;
        TopBarMenu.Instance.MainButtonVisible = !ChooseCharacter;

        base.Show(style);

        // Paging controls appear only when there is more than one id to move between.
        NGUITools.SetActive(_nextItemButton, _metaEmployeeIds.Count > 1);
        NGUITools.SetActive(_prevItemButton, _metaEmployeeIds.Count > 1);
        ShowEmployeeDetails(_metaEmployeeIds[_currentPage]);

        ScrollingBackgroundMenu.Instance.SetTint("D9CC3C");

        // A left swipe moves forward and a right swipe moves back; Hide empties both lists, so
        // repeated Show calls don't pile up handlers.
        VCTouchController.Instance.OnLeftSwipe+=()=>ChangePage(1);
        VCTouchController.Instance.OnRightSwipe+=()=>ChangePage(-1);
        // Reset on each Show so the character-choice tip can fire again in this visit.
        _pageHasBeenChanged = false;
    }

    public override void Hide(EAnimationStyle style)
    {
        base.Hide(style);
        VCTouchController.Instance.OnLeftSwipe.Clear();
        VCTouchController.Instance.OnRightSwipe.Clear();
        ChooseCharacter = false;

        _pendingFire = null;
        _pendingHire = null;
    }

    /// <summary>
    /// Copies ids rather than keeping the enumerable, so a lazy Where query from the caller is
    /// evaluated once here.
    /// </summary>
    public void Populate(bool hire, IEnumerable<int> ids)
    {
        _hiring = hire;
        _metaEmployeeIds.Clear();
        foreach (var id in ids)
            _metaEmployeeIds.Add(id);
        
        // Starting at -1 makes ChangePage(1) land on 0 and, because 0 differs from -1, pass the
        // early return and render page 0 with its arrow labels.
        _currentPage = -1;
        ChangePage(1);

        // ChangePage just marked the page as changed in ChooseCharacter mode; this undoes that,
        // since the initial render is not a player page turn.
        _pageHasBeenChanged = false;
    }

    #endregion

    #region Private Functions

    /// <summary>
    /// ChooseCharacter wins over _hiring, so character choice always reads Select.
    /// </summary>
    private string HireButtonVerb
    {
        get
        {
            return ChooseCharacter ? "Select" : _hiring ? "Hire" : "Fire";
        }
    }

    /// <summary>
    /// Moves by direction and wraps; with three ids, page 2 plus 1 goes to 0 and page 0 minus 1
    /// goes to 2. With one id the page always lands back where it was and returns early, so no
    /// sound plays and the labels stay as they are.
    /// </summary>
    public void ChangePage(int direction)
    {
        int oldPage = _currentPage;
        _currentPage += direction;
        if (_currentPage < 0)
            _currentPage = _metaEmployeeIds.Count - 1;
        else if (_currentPage >= _metaEmployeeIds.Count)
            _currentPage = 0;

        if (_currentPage == oldPage)
            return;

        // The first page turn in character choice dismisses the tip and spotlight that
        // HireEmployee shows.
        if (ChooseCharacter && ! _pageHasBeenChanged)
        {
            _pageHasBeenChanged = true;
            TutorialManager.Instance.HideTextAndSpotlight();
        }
        
        Audio.Instance.PlaySfx("page_turn_short", direction, .1f, false);
            
        ShowEmployeeDetails(_metaEmployeeIds[_currentPage]);

        // The back arrow reads LAST on the first page and the forward arrow reads FIRST on the
        // last page, because pressing them wraps; both are blank for a single id.
        if (_metaEmployeeIds.Count == 1)
            _prevItemText.text = string.Empty;
        else if (_currentPage - 1 < 0)
            _prevItemText.text = "LAST";
        else
            _prevItemText.text = "PREV";

        if (_metaEmployeeIds.Count == 1)
            _nextItemText.text = string.Empty;
        else if (_currentPage + 1 > _metaEmployeeIds.Count - 1)
            _nextItemText.text = "FIRST";
        else
            _nextItemText.text = "NEXT";
    }

	/// <summary>
	/// Re-renders the current page in place, for example after a rename; the guard skips rendering
	/// when the list has shrunk below the current index.
	/// </summary>
	public void RefreshCurrentlyShownEmployee()
	{
		if( _metaEmployeeIds.Count > _currentPage )
			ShowEmployeeDetails( _metaEmployeeIds[_currentPage] );
	}

    /// <summary>
    /// Renders one employee into every widget and the top bar title. Hidden employees get a dark
    /// silhouette, question-mark stats, full bars and no action buttons. Visible ones get real
    /// stats, XP progress and buttons chosen by mode. Unknown ids leave the previous render on
    /// screen.
    /// </summary>
    private void ShowEmployeeDetails(int id)
    {
        var metaEmployee = MetaEmployeeManager.Instance.Get(id);

        if (metaEmployee == null)
            return;

        if (!metaEmployee.Visible)
        {
            _nameLabel.text = "Unknown";
            // Falls back to a generic line when the record has no hidden description.
            _descriptionLabel.text = metaEmployee.nonVisibleDescription ?? "Who could this be?";
            _levelLabel.text = "Level 1";
            _salaryLabel.text = string.Format("Monthly Salary: ` {0}", metaEmployee.GetCurrentSalary());
            
            // Bars are filled to 1 here, so they keep their colours while the numbers read "?".
            _statBarIntelligence.Set(1f, "00ADA7");
            _statBarDexterity.Set(1f, "A0E0A9");
            _statBarPatience.Set(1f, "FFEB79");
            _statBarIngenuity.Set(1f, "C24704");
            _statBarXp.Set(0f, "b4ffff");
            
            _statLabelDexterity.text = "?";
            _statLabelIngenuity.text = "?";
            _statLabelIntelligence.text = "?";
            _statLabelPatience.text = "?";

            _character.Populate(metaEmployee);
            _character.go.transform.parent = PrefabGo.transform;
            _character.go.transform.localPosition = Vector3.zero;
            _character.AlignTo(_portraitMarker.transform);
            _character.ScaleAbsolute(6f, true, .6f);
            // Black at 75% alpha turns the portrait into a silhouette; the visible branch restores
            // white and full alpha, since the sprite is shared across pages.
            _character.Sprite.color = Color.black;
            _character.Sprite.alpha = .75f;

            _hireButton.SetVisible(false);
            _pencilButton.SetVisible(false);
            _hangerButton.SetVisible(false);
            // Uses the hiring layout, because the name label has no buttons to make room for.
            _nameLabel.transform.SetLocalPositionX(_salaryLabel.transform.localPosition.x);

			if( _pendingFire != null )
			{
				// The title keeps showing a pending swap while the player browses, with a 1-based
				// page count such as "2 / 5".
				TopBarMenu.Instance.TitleText = string.Format("Replacing {0} With... {1} / {2}", _pendingFire.GetFirstName(), _currentPage + 1, _metaEmployeeIds.Count);
			}
			else if( _pendingHire != null)
			{
				TopBarMenu.Instance.TitleText = string.Format("Hiring {0} In Place Of... {1} / {2}", _pendingHire.GetFirstName(), _currentPage + 1, _metaEmployeeIds.Count);
			}
			else
			{
            	string hireOrView = _hiring ? "Hire" : "View";
            	TopBarMenu.Instance.TitleText = string.Format("{0} Employees {1} / {2}", hireOrView, _currentPage + 1, _metaEmployeeIds.Count);
			}
			
			// Evaluated for hidden employees too, so the level-up button follows pointsToSpend in
			// both branches.
			_levelUpButton.SetVisible(metaEmployee.pointsToSpend > 0);
            _specialAbilityLabel.text = MetaEffectManager.Instance.Get(metaEmployee.effectId).description;
        }
        else
        {
            _nameLabel.text = metaEmployee.Name;
            _descriptionLabel.text = metaEmployee.description;
            _salaryLabel.text = string.Format("Monthly Salary: ` {0}", metaEmployee.GetCurrentSalary());

            // Each stat is drawn as a fraction of StatRange; if StatRange were 10, an intelligence
            // of 6 fills 0.6 of its bar.
            int statMax = MetaEmployeeManager.StatRange;

            float percent = metaEmployee.attributes.intelligence / (float) statMax;
            _statBarIntelligence.Set(percent, "00ADA7");

            percent = metaEmployee.attributes.dexterity / (float)statMax;
            _statBarDexterity.Set(percent, "A0E0A9");

            percent = metaEmployee.attributes.patience / (float)statMax;
            _statBarPatience.Set(percent, "FFEB79");

            percent = metaEmployee.attributes.ingenuity / (float)statMax;
            _statBarIngenuity.Set(percent, "C24704");

            // The level cap grows with playthrough: 10 on the first and 20 on the second. At the
            // cap the bar is full and shows MAX.
            if (metaEmployee.level < 10 * FizMain.User.playthru)
            {
                // Shows progress within the current level, not total XP. If level 3 needs 300,
                // level 4 needs 500 and xp is 400, the bar reads (400-300)/(500-300) = 0.5.
                _statBarXp.Set((metaEmployee.xp - MetaEmployeeManager.XpRequiredForLevel(metaEmployee.level)) / (float)(MetaEmployeeManager.XpRequiredForLevel(metaEmployee.level + 1) - MetaEmployeeManager.XpRequiredForLevel(metaEmployee.level)), "b4ffff");
                _levelLabel.text = string.Format("Level {0}", metaEmployee.level);
            }
            else
            {
                _statBarXp.Set(1f, "b4ffff");
                _levelLabel.text = "Level MAX";
            }
            
            _statLabelDexterity.text = metaEmployee.attributes.dexterity.ToString();
            _statLabelIngenuity.text = metaEmployee.attributes.ingenuity.ToString();
            _statLabelIntelligence.text = metaEmployee.attributes.intelligence.ToString();
            _statLabelPatience.text = metaEmployee.attributes.patience.ToString();

            _character.Populate(metaEmployee);
            _character.go.transform.parent = PrefabGo.transform;
            _character.go.transform.localPosition = Vector3.zero;
            _character.AlignTo(_portraitMarker.transform);
            _character.ScaleAbsolute(6f, true, .6f);
            _character.Sprite.color = Color.white;
            _character.Sprite.alpha = 1f;

            // Builds the main button text: the verb, followed by the price only when hiring
            // someone with a positive soft price.
            StringBuilder sb = new StringBuilder();

            sb.Append(HireButtonVerb);
            
            if (!_hiring)
            {
                // When viewing staff, the button appears only for fireable employees.
                _hireButton.SetVisible(metaEmployee.fireable);
            }
            else
            {
                _hireButton.SetVisible(true);

                if (metaEmployee.GetReward().softPrice > 0)
                    sb.AppendFormat(" {0}", metaEmployee.GetReward().GetPriceString());
            }

            _hireButtonLabel.text = sb.ToString();
            
            // Rename and outfit buttons exist only for current staff, not for candidates.
            _pencilButton.SetVisible(!_hiring);
            _hangerButton.SetVisible(!_hiring);
            
            // The hiring layout sits the description 5 units higher and shifts the name to line up
            // with the salary label.
            _descriptionLabel.transform.SetLocalPositionY(_hiring ? 145 : 140);
            _nameLabel.transform.SetLocalPositionX(_hiring ? _salaryLabel.transform.localPosition.x : _nameLabelDefaultPositionX);

            if (ChooseCharacter)
            {
                TopBarMenu.Instance.TitleText = string.Format("Choose Your Character {0} / {1}", _currentPage + 1, _metaEmployeeIds.Count);
            }
			else if( _pendingFire != null )
			{
				// Cuts the name at its first space, so "Ann Lee" shows as "Ann"; a name without a
				// space is kept whole.
				string name = _pendingFire.Name;
				if( _pendingFire.Name.IndexOf(" ") != -1 )
				   name = _pendingFire.Name.Substring(0, _pendingFire.Name.IndexOf(" "));
				
				TopBarMenu.Instance.TitleText = string.Format("Replacing {0} With... {1} / {2}", name, _currentPage + 1, _metaEmployeeIds.Count);
			}
			else if( _pendingHire != null)
			{
				string name = _pendingHire.Name;
				if( _pendingHire.Name.IndexOf(" ") != -1 )
				   name = _pendingHire.Name.Substring(0, _pendingHire.Name.IndexOf(" "));
				
				TopBarMenu.Instance.TitleText = string.Format("Hiring {0} In Place Of... {1} / {2}", name, _currentPage + 1, _metaEmployeeIds.Count);
			}
            else
            {
                string hireOrView = _hiring ? "Hire" : "View";
                TopBarMenu.Instance.TitleText = string.Format("{0} Employees {1} / {2}", hireOrView, _currentPage + 1, _metaEmployeeIds.Count);
            }
			
			_levelUpButton.SetVisible(metaEmployee.pointsToSpend > 0);
			_specialAbilityLabel.text = MetaEffectManager.Instance.Get(metaEmployee.effectId).description;
        }

        // Runs after both branches so either description and ability text is fitted to its label.
        Utils.ShrinkLabelToFit(_descriptionLabel, 4);
		Utils.ShrinkLabelToFit(_specialAbilityLabel, 1);
    }

    /// <summary>
    /// Opens a text modal seeded with the current name; the callback resolves the employee again
    /// from the current page, writes the name, marks the manager dirty, requests a save and
    /// redraws.
    /// </summary>
    private void PencilButtonClicked(GameObject go)
    {
        EnterTextModal etm = new EnterTextModal();
        etm.Show("Rename Employee", MetaEmployeeManager.Instance.Get(_metaEmployeeIds[_currentPage]).Name, name =>
        {
            MetaEmployeeManager.Instance.Get(_metaEmployeeIds[_currentPage]).Name = name;
            MetaEmployeeManager.Instance.Dirty = true;
            SaveManager.Instance.SaveWhenAppropriate();
            
            RefreshCurrentlyShownEmployee();
        });
    }

    /// <summary>
    /// Hands the current employee to OutfitsMenu and switches to that menu.
    /// </summary>
    private void HangerButtonClicked(GameObject go)
    {
        OutfitsMenu.Instance.Populate(MetaEmployeeManager.Instance.Get(_metaEmployeeIds[_currentPage]));
        UIManager.Instance.ChangeMenu(OutfitsMenu.Instance, true);
    }
    
    void LevelUpClicked(GameObject go)
    {
        LevelUpModal.Instance.PopulateAndShow(MetaEmployeeManager.Instance.Get(_metaEmployeeIds[_currentPage]));
    }

    /// <summary>
    /// The same button hires or fires depending on the list mode; an id that resolves to nothing
    /// does nothing.
    /// </summary>
    void HireClicked(GameObject go)
    {
        var employee = MetaEmployeeManager.Instance.Get(_metaEmployeeIds[_currentPage]);

        if (employee == null)
            return;

        if (_hiring)
            HireEmployee(employee);
        else
            FireEmployee(employee);
    }

    /// <summary>
    /// Entry point for the button; always goes through the confirmation step.
    /// </summary>
    void FireEmployee(MetaEmployee employee)
    {
        FireEmployee(employee, true);
    }

    /// <summary>
    /// Checks run in order and each one can stop the flow. An employee in the queued batch can be
    /// fired after cancelling the queue, and one in the batch being brewed cannot be fired. Without
    /// a pending hire, the employee is parked as _pendingFire and the hire list opens. With warn, a
    /// confirmation is shown whose Do It button re-enters with warn false to carry out the swap.
    /// </summary>
    void FireEmployee(MetaEmployee employee, bool warn)
    {
        if (FizMain.User.queuedBatch != null && FizMain.User.queuedBatch.workers.Any(x => x.metaEmployeeId == employee.id))
        {
            var mb = new ModalBase();
            mb.PrefabGo.name = "CancelQueueAndFireModal";
            
            mb.AddButton("Cancel Queue & Fire", 360f, go =>
            {
                mb.Hide();
                // Drops the queued batch, then re-enters from the top so the remaining checks and
                // confirmation still apply.
                FizMain.User.queuedBatch = null;
                FireEmployee(employee);
            });

            mb.AddButton("Wait", go =>
            {
                mb.Hide();
            });

            mb.SetDimensions(800f, 500f);
            mb.SetText("Cannot Fire", string.Format("{0} is scheduled to brew the next batch of {1}.\n\nYou can either wait to fire {2} or cancel the queued batch.", employee.Name, FizMain.User.queuedBatch.GetRecipe().Name, employee.GetDirectPronoun()), true);
         
            mb.DestroyOnHide = true;
            mb.Show();

            return;
        }
        else if (BrewingManager.Instance.currentBatch != null && BrewingManager.Instance.currentBatch.workers.Any(x => x.metaEmployeeId == employee.id))
        {
            var mb = new ModalBase();
            mb.PrefabGo.name = "CannotFireBatchBrewingModal";

            mb.AddButton("Okay", go =>
            {
                mb.Hide();
            });

            mb.SetDimensions(800f, 500f);
            mb.SetText("Cannot Fire", string.Format("{0} is currently working on brewing {1}.\n\nYou'll have to wait to fire {2} until it's done.", employee.Name, BrewingManager.Instance.currentBatch.GetRecipe().Name, employee.GetDirectPronoun()), true);

            mb.DestroyOnHide = true;
            mb.Show();
            return;
        }

        if (_pendingHire == null)
        {
            var mb = new ModalBase();
            mb.PrefabGo.name = "MustHireBeforeFiringModal";
            
            mb.AddButton("Hire Someone", 360f, go=>
            {
                mb.Hide();

				// Parked here so the candidate picked in the hire list is routed back into
				// FireEmployee through HireEmployee's pending-fire branch.
				_pendingFire = employee;
				ManageMenu.Instance.ShowHireMenu();
            });

            mb.AddButton("Cancel", go=>
            {
                mb.Hide();
            });

            mb.SetDimensions(800f, 500f);
            mb.SetText(string.Format("Hire Required", employee.Name), string.Format("You must always have 4 employees total to run the brewery, so you'll need to choose someone to hire in place of {0} before you can fire {1}.", employee.Name, employee.GetDirectPronoun()), true);
         
            mb.DestroyOnHide = true;
            mb.Show();
            return;
        }

        if (warn)
        {
            var mb = new ModalBase();
            mb.PrefabGo.name = "FireAndHireModal";
            
            mb.AddButton(string.Format("Do It  {0}", _pendingHire.GetHiringFeeString()), 360f, go =>
            {
                mb.Hide();
                FireEmployee(employee, false);
            });
            
            mb.AddButton("Cancel", go=>
            {
                mb.Hide();
            });

            mb.SetDimensions(800f, 500f);

            string confirmText;
            // Picks one of four texts from two questions: can the fired employee be rehired for
            // free (no reward or a soft price of zero or less), and does the incoming hire cost
            // anything.
            if (employee.GetReward() == null || employee.GetReward().softPrice <= 0)
            {
                if (_pendingHire.GetReward() == null || _pendingHire.GetReward().softPrice <= 0)
                {
                    confirmText = string.Format("Are you sure you want to fire {0}?\n\nYou can rehire {1} for free in the future if you change your mind.\n\n{2} will be hired in {3} place.", employee.Name, employee.GetDirectPronoun(), _pendingHire.Name, employee.GetPossessivePronoun());
                }
                else
                {
                    confirmText = string.Format("Are you sure you want to fire {0}?\n\nYou can rehire {1} for free in the future if you change your mind.\n\n{2} will be hired in {3} place at a fee of {4}.", employee.Name, employee.GetDirectPronoun(), _pendingHire.Name, employee.GetPossessivePronoun(), _pendingHire.GetHiringFeeString());
                }
            }
            else
            {
                if (_pendingHire.GetReward() == null || _pendingHire.GetReward().softPrice <= 0)
                {
                    confirmText = string.Format("Are you sure you want to fire {0}?\n\nShould you wish to rehire {1} in the future, you'll have to pay {2} hiring fee of {3}.\n\n{4} will be hired in {2} place.", employee.Name, employee.GetDirectPronoun(), employee.GetPossessivePronoun(), employee.GetHiringFeeString(), _pendingHire.Name);
                }
                else
                {
                    confirmText = string.Format("Are you sure you want to fire {0}?\n\nShould you wish to rehire {1} in the future, you'll have to pay {2} hiring fee of {3}.\n\n{4} will be hired in {2} place at a fee of {5}.", employee.Name, employee.GetDirectPronoun(), employee.GetPossessivePronoun(), employee.GetHiringFeeString(), _pendingHire.Name, _pendingHire.GetHiringFeeString());
                }
            }

            mb.SetText(string.Format("Firing: {0}", employee.Name), confirmText, true);
         
            mb.DestroyOnHide = true;
            mb.Show();
        }
        else
        {
            // Checks funds for the replacement before firing anyone, so a failed swap leaves the
            // staff unchanged.
            if (FizMain.User.softCash < _pendingHire.GetReward().softPrice)
            {
                InsufficientFundsModal.Instance.Show(_pendingHire.GetReward(), null, null);
                return;
            }

            FizMain.User.FireStaffMember(employee);

            // Must be cleared before HireEmployee runs; otherwise its pending-fire branch would
            // send the hire straight back into FireEmployee.
            _pendingFire = null;

            employee.Locked = true;
            HireEmployee(_pendingHire);
            _pendingHire = null;

            MetaEmployeeManager.Instance.Dirty = true;
            MetaPlayerManager.Instance.Dirty = true;
            SaveManager.Instance.SaveWhenAppropriate();
            Done();
        }
    }

    /// <summary>
    /// Order matters: funds, then the character-choice tip, then any pending swap, then the staff
    /// cap, and only then the hire itself.
    /// </summary>
    void HireEmployee(MetaEmployee employee)
    {
        if (FizMain.User.softCash < employee.GetReward().softPrice)
        {
            InsufficientFundsModal.Instance.Show(employee.GetReward(), null, null);
            return;
        }

        // In character choice, the first Select press before any page turn only shows a tip and
        // spotlights NEXT; after a page turn the press goes through.
        if (ChooseCharacter && ! _pageHasBeenChanged)
        {
            TutorialManager.Instance.ShowText("Multiple Choice", "Did you know there are other characters to choose from?  Press the NEXT button at the right side of the page to see.", UIAnchor.Side.Center);
            Spotlight.Instance.Highlight(HireMenu.Instance.NextButton, true, true);
            return;
        }

		// Completes a swap started from the fire side; FireEmployee still shows its confirmation
		// before anything changes.
		if( _pendingFire != null )
		{
			_pendingHire = employee;
			FireEmployee(_pendingFire);
			return;
		}

        // At the staff cap the candidate is parked and this same menu is repopulated with fireable
        // staff in fire mode, so the next fire completes the swap.
        if (FizMain.User.staffIds.Length >= MetaPlayerManager.kMaxStaff)
        {
            var mb = new ModalBase();
            mb.PrefabGo.name = "MustFireBeforeHiringModal";
            mb.SetDimensions(660f, 380f);
            mb.SetText("Fire Required", string.Format("You must always have 4 employees total to run the brewery, so you'll need to choose someone to fire before hiring {1}.", 4, employee.Name), false);
            
            mb.AddButton("Fire Someone", 360f, go=>
            {
                _pendingHire = employee;
                mb.Hide();

                HireMenu.Instance.Populate(false, FizMain.User.staffIds.Where(x=>MetaEmployeeManager.Instance.Get(x).fireable));
                UIManager.Instance.ChangeMenu(HireMenu.Instance);
            });

            mb.AddButton("Cancel", go=>
            {
                mb.Hide();
            });

            mb.DestroyOnHide = true;
            mb.Show();
            return;
        }

        // The reward is processed before the staff member is added.
        MetaRewardManager.Instance.GetReward(employee.GetReward(), null, null);

        FizMain.User.HireStaffMember(employee, !ChooseCharacter);
        
        // Choosing a character also hires a fixed set of three companions that depends on the
        // chosen id, and then every staff member is placed in the scene.
        if (ChooseCharacter)
        {
            if (employee.id == 0)
            {
                FizMain.User.HireStaffMember(MetaEmployeeManager.Instance.Get(50), false);
                FizMain.User.HireStaffMember(MetaEmployeeManager.Instance.Get(35), false);
                FizMain.User.HireStaffMember(MetaEmployeeManager.Instance.Get(21), false);
            }
            else if (employee.id == 1)
            {
                FizMain.User.HireStaffMember(MetaEmployeeManager.Instance.Get(51), false);
                FizMain.User.HireStaffMember(MetaEmployeeManager.Instance.Get(21), false);
                FizMain.User.HireStaffMember(MetaEmployeeManager.Instance.Get(35), false);
            }
            else if (employee.id == 52)
            {
                FizMain.User.HireStaffMember(MetaEmployeeManager.Instance.Get(50), false);
                FizMain.User.HireStaffMember(MetaEmployeeManager.Instance.Get(51), false);
                FizMain.User.HireStaffMember(MetaEmployeeManager.Instance.Get(21), false);
            }
            else
            {
                FizMain.User.HireStaffMember(MetaEmployeeManager.Instance.Get(35), false);
                FizMain.User.HireStaffMember(MetaEmployeeManager.Instance.Get(50), false);
                FizMain.User.HireStaffMember(MetaEmployeeManager.Instance.Get(51), false);
            }

            // The first four staff go to four named scene nodes by index; any beyond index 3 get
            // no node and keep their position, but still animate during pause.
            for (int i = 0; i < FizMain.staff.Count; i++)
            {
                var c = FizMain.staff[i];
                
                Transform t = null;
                switch (i)
                {
                    case 0:
                        t = FizMain.Instance.CurrentScene.GetNodeByName("node 1647").transform;
                        break;
                    case 1:
                        t  = FizMain.Instance.CurrentScene.GetNodeByName("node 1590").transform;
                        break;
                    case 2:
                        t  = FizMain.Instance.CurrentScene.GetNodeByName("node 1543").transform;
                        break;
                    case 3:
                        t  = FizMain.Instance.CurrentScene.GetNodeByName("node 1539").transform;
                        break;
                }

                c.controller.SpriteAnimation.animateDuringPause = true;
                if (t != null)
                {
                    c.controller.AlignTo(t); 
                }
            }
        }

        MetaEmployeeManager.Instance.Dirty = true;
        MetaPlayerManager.Instance.Dirty = true;
        SaveManager.Instance.SaveWhenAppropriate();
        Done();
    }

    /// <summary>
    /// Leaves the menu, restores the main button that Show hid for character choice, and starts the
    /// tutorial if it has not begun.
    /// </summary>
    private void Done()
    {
        UIManager.Instance.GoBack();
        TopBarMenu.Instance.MainButtonVisible = true;

        if (TutorialManager.Instance.SessionTutorialStep == ETutorialStep.NotBegun)
            TutorialManager.Instance.Advance();
    }
    #endregion
    #endregion
}
#endregion
