/*
 * Builds and runs the in-game top bar. Its left side holds the name, back button and logo, and its
 * right side holds a dropdown menu, a pause button, status and brewing labels, and four dots that
 * track the month. Init builds the dropdown items from a prefab, and each one switches menus
 * through UIManager.ChangeMenu. Show and Hide attach and detach TweenCoins on FizMain.onUpdate,
 * which moves the displayed coin count toward User.softCash each frame. Tutorial steps decide when
 * the dropdown may close and when pause works.
 */
using UnityEngine;
using System;
using System.Linq;

using Talbedex;
using MetaFiz;

public class TopBarMenu : MenuBaseSingleton<TopBarMenu>
{
    /// <summary>
    /// Tween rate in coins per second; zero means the next TweenCoins call computes a new rate from
    /// the current gap.
    /// </summary>
    private float _coinsTweenedPerSecond;

    UILabel _nameLabel;
    UILabel _statusLabel;
    UILabel _infoLabel;

    /// <summary>
    /// Each dot fills for one quarter of the current month.
    /// </summary>
    UIFilledSprite _dot1;
    UIFilledSprite _dot2;
    UIFilledSprite _dot3;
    UIFilledSprite _dot4;

    GameObject _rightAnchor;
    GameObject _leftAnchor;

    GameObject _dropdownGo;
    GameObject _dropdownBlocker;

    GameObject _mainButton;
    GameObject _backButton;
    GameObject _pauseButton;
    GameObject _logoSprite;

    GameObject _brewButton;

    /// <summary>
    /// Keeps Show and Hide paired, so TweenCoins is added to onUpdate at most once.
    /// </summary>
    bool _shown = false;

    public GameObject MainButton {
        get { return _mainButton; }
    }

    public override string PrefabPath { get { return "TopBarMenu"; } }

	public override void Init()
	{
		base.Init();
        SkipAnalytics = true;

        PrefabGo.transform.localPosition = new Vector3(0f, 0f, -90f);

        _rightAnchor = PrefabGo.transform.Find("RightAnchor").gameObject;
        _leftAnchor = PrefabGo.transform.Find("LeftAnchor").gameObject;
        

        _dropdownGo = _rightAnchor.transform.Find("Dropdown").gameObject;
        _dropdownBlocker = PrefabGo.transform.Find("DropdownBlocker").gameObject;
        UIEventListener.Get(_dropdownBlocker).onClick += HideDropdown;

        _mainButton = _rightAnchor.transform.Find("MainButton").gameObject;
        UIEventListener.Get(_mainButton).onClick += ToggleDropdown;

        _pauseButton = _rightAnchor.transform.Find("PauseButton").gameObject;
        UIEventListener.Get(_pauseButton).onClick += PauseButtonClicked;

        _statusLabel = _rightAnchor.transform.Find("Status").GetComponent<UILabel>();
        _infoLabel = _rightAnchor.transform.Find("Info").GetComponent<UILabel>();

        _nameLabel = _leftAnchor.transform.Find("Name").GetComponent<UILabel>();

        _dot1 = _rightAnchor.transform.Find("Dots/1").GetComponent<UIFilledSprite>();
        _dot2 = _rightAnchor.transform.Find("Dots/2").GetComponent<UIFilledSprite>();
        _dot3 = _rightAnchor.transform.Find("Dots/3").GetComponent<UIFilledSprite>();
        _dot4 = _rightAnchor.transform.Find("Dots/4").GetComponent<UIFilledSprite>();

        _backButton = _leftAnchor.transform.Find("BackButton").gameObject;
        UIEventListener.Get(_backButton).onClick += BackClicked;

        // The Brew item is kept so the tutorial can spotlight it.
        _brewButton = AddMenuOption("Brew", "brew", BrewClicked);

        AddMenuOption("Manage", "manage", ManageClicked);
        AddMenuOption("Batches", "batches", BatchesClicked);
        AddMenuOption("Challenges", "trophy", ChallengesClicked);
        AddMenuOption("Events", "medal", EventsClicked);
        AddMenuOption("Options", "cog_etc", OptionsClicked);
        AddMenuOption("Extras", "promo_small", ExtrasClicked);
        AddMenuOption("Exit", "exit", ExitClicked);

        _dropdownBlocker.SetVisible(false);

        // Puts the anchors at the screen edges; for example, a 1024-wide screen gives -512 and
        // 512.
        _leftAnchor.transform.SetLocalPositionX(Screen.width * -0.5f);
        _rightAnchor.transform.SetLocalPositionX(Screen.width * 0.5f);

        var beerTransform = _leftAnchor.transform.Find("BeerSprite/Sprite (logo_stein)");
        _logoSprite = beerTransform.gameObject;

        Vector3 beerScale = beerTransform.localScale;
        // The multiplier grows by one for every full 500 px of height: 480 gives 1, 768 gives 2
        // and 1536 gives 4. It is then divided by HeightScale.
        float scaleUp = 1f + Mathf.Floor(Screen.height / 500f);
        beerScale *= 1f/UIManager.Instance.HeightScale * scaleUp;
        beerTransform.localScale = beerScale;
	}

    void ManageClicked(GameObject go)
    {
        UIManager.Instance.ChangeMenu(ManageMenu.Instance);
    }

    void ShopClicked(GameObject go)
    {
        UIManager.Instance.ChangeMenu(ShopMenu.Instance);
    }

    void BrewClicked(GameObject go)
    {
        // Advances the tutorial before the menu changes, but only at the ClickBrewOption step.
        if (TutorialManager.Instance.SessionTutorialStep == ETutorialStep.ClickBrewOption)
        {
            TutorialManager.Instance.Advance();
        }
        UIManager.Instance.ChangeMenu(BrewMenu.Instance);
    }

    void BatchesClicked(GameObject go)
    {
        UIManager.Instance.ChangeMenu(BatchesMenu.Instance);
    }

    void MarketsClicked(GameObject go)
    {
        UIManager.Instance.ChangeMenu(MarketplaceMenu.Instance);
    }

    void EventsClicked(GameObject go)
    {
        UIManager.Instance.ChangeMenu(EventsMenu.Instance);
    }
    void ChallengesClicked(GameObject go)
    {
        UIManager.Instance.ChangeMenu(ChallengesMenu.Instance);
    }

    void OptionsClicked(GameObject go)
    {
        UIManager.Instance.ChangeMenu(OptionsMenu.Instance);
    }

    void ExtrasClicked(GameObject go)
    {
        UIManager.Instance.ChangeMenu(ExtrasMenu.Instance);
    }

    void ExitClicked(GameObject go)
    {
        FizMain.Instance.ExitGame();
    }

    public void PauseButtonClicked(GameObject go)
    {
        // Pausing is ignored until the new-user tutorial is finished.
        if(TutorialManager.Instance.SessionTutorialStep == ETutorialStep.DoneNewUserTutorial)
            FizMain.Instance.GameClockEnabled = !FizMain.Instance.GameClockEnabled;
    }

    /// <summary>
    /// Does nothing if already shown; otherwise it closes the dropdown and starts the coin tween.
    /// </summary>
    public override void Show() 
    {
        if(_shown) {
            return;
        }

        base.Show ();

        NGUITools.SetActive(_dropdownGo, false);

        FizMain.Instance.onUpdate += TweenCoins;

        _shown = true;
    }

    public override void Hide(EAnimationStyle style)
    {
        if(!_shown) {
            return;
        }
        base.Hide(style);

        FizMain.Instance.onUpdate -= TweenCoins;

        _shown = false;
    }

    public string StatusText {
        get {
            return _statusLabel.text;
        }
        set {
            _statusLabel.text = value;
        }
    }

    public string TitleText {
        get {
            return _nameLabel.text;
        }
        set {
            _nameLabel.text = value;
            _nameLabel.ShrinkLabelToFit(1);
        }
    }

    /// <summary>
    /// The back button and the logo share one spot, so exactly one of them is visible.
    /// </summary>
    public bool BackButtonVisible {
        set {
            _backButton.SetVisible(value);
            _logoSprite.SetVisible(!value);
        }
    }

    public bool MainButtonVisible {
        set {
            _mainButton.SetVisible(value);
        }
    }

    /// <summary>
    /// Each item's click runs its own handler first and then HideDropdown, in the order they are
    /// registered.
    /// </summary>
    GameObject AddMenuOption(string name, string icon, UIEventListener.VoidDelegate del)
    {
        GameObject item = Utils.InstantiateGameObject("Prefabs/Components/TopBarDropdownItem", _dropdownGo.transform);
        item.transform.Find("Label").GetComponent<UILabel>().text = name;
        item.transform.Find("Icon").GetComponent<UISprite>().spriteName = icon;
        item.transform.Find("Icon").GetComponent<UISprite>().ScaleAbsolute(2f);
        UIEventListener.Get(item).onClick += del;
        UIEventListener.Get(item).onClick += HideDropdown;

        NGUITools.SetActive(item, false);
        return item;
    }

    public void BackClicked(GameObject go)
    {
        if(UIManager.Instance.CurrentMenu == MarketplaceMenu.Instance) {
            TermsOfSaleMenu.Instance.Batch = null;
        }
        Audio.Instance.PlaySfx("woosh", 0.7f, 0.1f);
        HideDropdown();
        UIManager.Instance.GoBack();
    }

    public void ToggleDropdown(GameObject go)
    {
        // Reads the legacy GameObject.active flag to tell whether the dropdown is open.
        if(_dropdownGo.active) {
            HideDropdown(go);
        } else {
            ShowDropdown(go);

            // At the ClickMenu step, opening the menu spotlights Brew and advances the tutorial.
            if(TutorialManager.Instance.SessionTutorialStep == ETutorialStep.ClickMenu)
            {
                Spotlight.Instance.Highlight(_brewButton, true, false);
                TutorialManager.Instance.Advance();
            }
        }
    }

    public void ShowDropdown(GameObject go)
    {
        NGUITools.SetActive(_dropdownGo, true);
        _dropdownBlocker.SetVisible(true);
    }

    public void HideDropdown(GameObject go)
    {
        HideDropdown();
    }

    public void HideDropdown()
    {
        // At ClickBrewOption the dropdown can't be closed by the blocker or other items. Tapping
        // Brew advances the step first, so the HideDropdown that follows it does close the
        // dropdown.
        if(TutorialManager.Instance.SessionTutorialStep == ETutorialStep.ClickBrewOption) {
            return;
        }

        NGUITools.SetActive(_dropdownGo, false);
        _dropdownBlocker.SetVisible(false);
    }

    public void UpdateName()
    {
        if (FizMain.User != null)
        {
        	TitleText = FizMain.User.Name;
        }
	}

    /// <summary>
    /// The month's fraction times four is spread over the dots, and NGUI clamps fillAmount to 0..1.
    /// For example, 3.6 months gives 0.6 × 4 = 2.4, so the dots get 2.4, 1.4, 0.4 and -0.6: two
    /// full, one 40% and one empty. The status shows the tweened _coinsShown, not softCash.
    /// </summary>
    public void UpdateStatusTimeAndMoney()
    {
        MetaPlayer player = FizMain.User;
        float months = player.GetMonths();
        float asPartOfMonth = months - Mathf.Floor(months);

        _dot1.fillAmount = asPartOfMonth * 4;
        _dot2.fillAmount = asPartOfMonth * 4 - 1;
        _dot3.fillAmount = asPartOfMonth * 4 - 2;
        _dot4.fillAmount = asPartOfMonth * 4 - 3;

        StatusText = string.Format("{0}{1} `{2}", 
            FizMain.Instance.GameClockEnabled ? string.Empty : "(Paused)  ",
            Utils.GetPrettyDateString(months), 
            _coinsShown);
    }

    /// <summary>
    /// Every entry defaults to a grey "None". The current batch shows its recipe name and progress
    /// with F0, so 0.456 becomes "46%", and the grey color is passed as {3}.
    /// </summary>
    public void UpdateBrewingInfo()
    {
        string currentBatchString = "[666666]None[-]";
        string queuedBatchString = "[666666]None[-]";
        string heldBatchString = "[666666]None[-]";
        
        if(BrewingManager.Instance.currentBatch != null)
            currentBatchString = string.Format("{0} ({1:F0}%)",
                                   BrewingManager.Instance.currentBatch.GetRecipe().Name,
                                   BrewingManager.Instance.GetOverallProgress(BrewingManager.Instance.currentBatch) * 100f);

        if(FizMain.User.queuedBatch != null) {
            queuedBatchString = FizMain.User.queuedBatch.GetRecipe().Name;
        }

        if(MetaBeerBatchManager.HoldingAreaBatch != null) {
            heldBatchString = MetaBeerBatchManager.HoldingAreaBatch.Name;
        }

        _infoLabel.text = string.Format("[{3}]Brewing:[-] {0}    [{3}]Queued:[-] {1}    [{3}]Held:[-] {2}",
                                        currentBatchString,
                                        queuedBatchString,
                                        heldBatchString,
                                        "666666");
    }

    /// <summary>
    /// Stays -1 until InitValues rounds the current cash into it, so without that call the first
    /// tween starts from -1.
    /// </summary>
    int _coinsShown = -1;
    public void InitValues()
    {
        _coinsShown = Mathf.RoundToInt(FizMain.User.softCash);
    }

    public void ResetCoinsTweenedPerSecond()
    {
        _coinsTweenedPerSecond = 0f;
    }

    /// <summary>
    /// Does nothing while MessageModal is visible. A new rate is ceil(gap) × 1.5 per second, which
    /// closes the gap in about 2/3 s. For example, cash 1000 shown as 700 gives 450/s, and at
    /// 0.0167 s a frame that adds 7. Each step adds at least one coin.
    /// </summary>
    public void TweenCoins()
    {
        if (MessageModal.Instance.Visible)
        {
            return;
        }

        if (Mathf.Approximately(_coinsTweenedPerSecond, 0f))
        {
            _coinsTweenedPerSecond = Mathf.Ceil(FizMain.User.softCash - _coinsShown) * 1.5f;
            if (Mathf.Approximately(_coinsTweenedPerSecond, 0f))
            {
                return;
            }
        }

        int amountToChange = Mathf.Max(Mathf.FloorToInt(Time.deltaTime * _coinsTweenedPerSecond), 1);

        int sign = Math.Sign(amountToChange);
        // When the next step would reach or pass the cash, the display snaps to it and the rate
        // resets for the next change.
        if ((sign == 1 && _coinsShown + amountToChange >= FizMain.User.softCash) ||
            (sign == -1 && _coinsShown + amountToChange <= FizMain.User.softCash))
        {
            _coinsShown = Mathf.RoundToInt(FizMain.User.softCash);
            ResetCoinsTweenedPerSecond();
        }
        else
            _coinsShown += amountToChange;
    }
}
