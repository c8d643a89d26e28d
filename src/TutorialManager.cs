/*
 * Runs a step-by-step new-player tutorial. Advance walks SessionTutorialStep through ETutorialStep
 * in numeric order, and HandleCurrentStep then sets up each step: it shows text on one reusable
 * panel, spotlights UI and, at certain steps, saves the step to the user record. A panel button
 * calls whatever callback ShowText stored, usually Advance, while steps without a button wait for
 * Advance to be called by the game code the player is told to use. ResumeTutorial rebuilds a saved
 * step after reload, SkipTutorial jumps to the finished state, and both endings pass through
 * PreEndTutorial, which may run an analytics-permission dialog chain before PostEndTutorial
 * restores normal play.
 */
#region

using System;
using System.Linq;
using Talbedex;
using MetaFiz;
using UnityEngine;

#endregion

/// <summary>
/// Instance returns Singleton&lt;TutorialManager&gt;.Instance. Each construction instantiates a new
/// text panel under TutorialContainer.
/// </summary>
public class TutorialManager
{
    /// <summary>
    /// Clip on the panel's Animation component that ShowText plays forward whenever new text is
    /// shown.
    /// </summary>
    private const string kAnimationName = "TutorialTextIn";

    /// <summary>
    /// Static cache shared by every instance and filled lazily by the TutorialContainer getter.
    /// </summary>
    private static Transform _tutorialContainer;

    private readonly GameObject _textGo;
    private readonly UIAnchor _textGoAnchor;
    private readonly UILabel _titleLabel;
    private readonly UILabel _descriptionLabel;
    private readonly GameObject _button;
    private readonly UILabel _buttonLabel;
    /// <summary>
    /// Handler for the panel button, replaced by every ShowText call that gets past its same-text
    /// check; null means the button is hidden.
    /// </summary>
    private System.Action _onClick;

    /// <summary>
    /// Created when ClickMenu is handled or a saved tutorial is resumed past NotBegun, and
    /// destroyed in PostEndTutorial; the null checks at both creation sites stop a second copy
    /// being made.
    /// </summary>
    private GameObject _musicVolumeButton;

    /// <summary>
    /// Looks up the panel's children by name, so the prefab must keep titleLabel, descriptionLabel
    /// and Button, and Button must have a Label child. The panel starts inactive; ShowText's
    /// animation activates it.
    /// </summary>
    public TutorialManager()
    {
        SessionTutorialStep = ETutorialStep.NotBegun;

        _textGo = Utils.InstantiateGameObject("Prefabs/Components/TutorialText", TutorialContainer);
        _textGoAnchor = _textGo.GetComponent<UIAnchor>();
        _titleLabel = _textGo.transform.Find("titleLabel").GetComponent<UILabel>();
        _descriptionLabel = _textGo.transform.Find("descriptionLabel").GetComponent<UILabel>();
        _button = _textGo.transform.Find("Button").gameObject;
        _buttonLabel = _button.transform.Find("Label").GetComponent<UILabel>();

        // Subscribed only here; what a click does is decided later by the callback ShowText stores
        // in _onClick.
        UIEventListener.Get(_button).onClick += OnButtonClicked;

        NGUITools.SetActive(_textGo, false);
    }

    public static TutorialManager Instance
    {
        get { return Singleton<TutorialManager>.Instance; }
    }

    public static Transform TutorialContainer
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed Transform as null, so the
            // lookup runs again if the container is destroyed. It expects the UI camera to have a
            // parent with a child named TutorialContainer.
            if (_tutorialContainer == null)
            {
                _tutorialContainer = UIManager.Instance.UICameraComponent.transform.parent.Find("TutorialContainer");
            }

            return _tutorialContainer;
        }
    }

    /// <summary>
    /// Exposed so steps that have a Next or Okay button can spotlight the panel's own button.
    /// </summary>
    public GameObject ButtonGo
    {
        get { return _button; }
    }

    /// <summary>
    /// Reaches FizMain.User.tutorialStep only through SaveTutorialProgress, so between save points
    /// it can be ahead of the saved value.
    /// </summary>
    public ETutorialStep SessionTutorialStep { get; private set; }

    /// <summary>
    ///     When a player is part-way through the tutorial and the game is reloaded, this is called to resume the current tutorial state
    ///     The saved tutorialStep is the state the tutorial is then currently in, so we must
    ///     reset to the previous state, then advance
    /// </summary>
    public void ResumeTutorial()
    {
        // The session step is synced to the saved one first, so a finished tutorial needs no
        // further work.
        SessionTutorialStep = FizMain.User.tutorialStep;
        if (FizMain.User.tutorialStep == ETutorialStep.DoneNewUserTutorial)
        {
            return;
        }

        // Disable pause button display
        FizMain.Instance.pauseButton.Visible = false;

        // A tutorial that never began keeps the pause button hidden but starts nothing here.
        if (FizMain.User.tutorialStep == ETutorialStep.NotBegun)
        {
            return;
        }

        if (_musicVolumeButton == null)
        {
            _musicVolumeButton = Utils.InstantiateGameObject("Prefabs/Components/MusicVolumeButton", TutorialContainer);
        }

        NotificationBanner.Instance.Show("Resuming Tutorial.");
        // Each branch below restores one save point written by HandleCurrentStep. Decrementing and
        // then calling Advance lands on the saved step again and reruns its setup. For example, a
        // save at ClickMenu is stepped back by one, then Advance adds one and HandleCurrentStep
        // shows the welcome text and spotlight again.
        if (FizMain.User.tutorialStep == ETutorialStep.ClickMenu)
        {
            SessionTutorialStep--;
            Advance();
        }
        else if (FizMain.User.tutorialStep == ETutorialStep.WaitForBrewingToFinish)
        {
            SessionTutorialStep--;
            Advance();
        }
        else if (FizMain.User.tutorialStep == ETutorialStep.SendToMarket)
        {
            // This branch does not decrement, so Advance moves on to the step after SendToMarket
            // with the marketplace already open. The first stored batch, or null if there are
            // none, is given to TermsOfSaleMenu before the menu changes.
            TermsOfSaleMenu.Instance.Batch = MetaBeerBatchManager.Instance.Data.FirstOrDefault();
            UIManager.Instance.ChangeMenu(MarketplaceMenu.Instance);
            Advance();
        }
        else if (FizMain.User.tutorialStep == ETutorialStep.ClickDoResearchFromMenu)
        {
            // Menus are opened before Advance so the highlight calls in HandleCurrentStep find the
            // marketplace already on screen.
            TermsOfSaleMenu.Instance.Batch = MetaBeerBatchManager.Instance.Data.FirstOrDefault();
            UIManager.Instance.ChangeMenu(MarketplaceMenu.Instance);
            SessionTutorialStep--;
            Advance();
        }
        else if (FizMain.User.tutorialStep == ETutorialStep.ClickSellBatch)
        {
            TermsOfSaleMenu.Instance.Batch = MetaBeerBatchManager.Instance.Data.FirstOrDefault();
            UIManager.Instance.ChangeMenu(MarketplaceMenu.Instance);
            // This step also needs the customers tab open before the Sell button is highlighted.
            MarketplaceMenu.Instance.GoToCustomersTab();
            SessionTutorialStep--;
            Advance();
        }
        else if (FizMain.User.tutorialStep == ETutorialStep.ClickBatchDetailX)
        {
            // The detail modal is filled from the first stored batch and switched to its sales
            // view before the step highlights its X again.
            BatchDetailModal.Instance.Populate(MetaBeerBatchManager.Instance.Data.FirstOrDefault());
            BatchDetailModal.Instance.ShowSalesInfo();
            SessionTutorialStep--;
            Advance();
        }
        else
        {
            // A saved step with no branch here cannot be resumed, so the tutorial is abandoned
            // with the default skip message.
            Log.Error(string.Format("User was saved at a non-save point tutorial step: {0}.  Skipping tutorial.",
                FizMain.User.tutorialStep));
            SkipTutorial();
        }
    }

    /// <summary>
    /// Supplies the fixed message for a session whose tutorial progress was not saved properly; the
    /// two-argument overload does all the work.
    /// </summary>
    public void SkipTutorial()
    {
        SkipTutorial("Tutorial Skipped",
            "It looks like the tutorial wasn't completed during your last session, and something went wrong on our end so progress wasn't saved properly.  We've skipped it.\n\nIf you'd like to follow the tutorial again, please use Menu > Exit and start a new game.");
    }

    /// <summary>
    /// Marks the tutorial done and saves at once, so after a reload ResumeTutorial returns at its
    /// first check. If the player owns no batches, a zero-quality, zero-unit, unfinalized batch on
    /// the tutorial recipe is generated, named and recycled as removed by the user. The Okay
    /// handler hides the panel and runs PreEndTutorial, the same ending the final tutorial step
    /// uses.
    /// </summary>
    public void SkipTutorial(string title, string message)
    {
        SessionTutorialStep = ETutorialStep.DoneNewUserTutorial;
        SaveTutorialProgress();
        TopBarMenu.Instance.MainButtonVisible = true;
        if (!MetaBeerBatchManager.Instance.Data.Any())
        {
            MetaBeerBatch batch = GenerateBatch(0, MetaRecipeManager.kTutorialRecipeId, 0, false);
            batch.Name = "001-A";
            batch.supplyCost = 0;
            batch.Recycle(EBatchState.RemovedByUser);
        }

        Instance.ShowText(title, message, UIAnchor.Side.Center, 0, 0, "Okay",
            () =>
            {
                Instance.HideTextAndSpotlight();
                Instance.PreEndTutorial();
            });
    }

    /// <summary>
    /// Copies the session step into the user record, flags player data dirty and requests a save at
    /// the end of the frame. Only steps that call this can be restored by ResumeTutorial.
    /// </summary>
    private void SaveTutorialProgress()
    {
        FizMain.User.tutorialStep = SessionTutorialStep;
        MetaPlayerManager.Instance.Dirty = true;
        SaveManager.Instance.SaveAtEndOfFrame();
    }

    /// <summary>
    /// Sets up the step SessionTutorialStep now holds. Steps with a button label pass
    /// Instance.Advance, or a hide call, as the click handler, so the player moves on by tapping
    /// the panel. The cases that call SaveTutorialProgress are exactly the steps ResumeTutorial can
    /// restore. A value without a case changes nothing.
    /// </summary>
    private void HandleCurrentStep()
    {
        switch (SessionTutorialStep)
        {
            // First save point. It also creates the music volume button unless ResumeTutorial
            // already did.
            case ETutorialStep.ClickMenu:
                SaveTutorialProgress();
                if (_musicVolumeButton == null)
                {
                    _musicVolumeButton = Utils.InstantiateGameObject("Prefabs/Components/MusicVolumeButton", TutorialContainer);
                }

                Instance.ShowText("Welcome to the Garage!",
                    "Let's get down to business and brew a beer.\n\n[e79e00]Tap the menu button in the top right.[-]");
                Spotlight.Instance.Highlight(TopBarMenu.Instance.MainButton, true, true);
                break;
            case ETutorialStep.ClickBrewOption:
                Instance.ShowText("Main Menu",
                    "This menu is where you access everything in the game.\n\n[e79e00]Now tap the Brew button.[-]", UIAnchor.Side.Center,
                    -0.15f, 0);
                break;
            case ETutorialStep.RecipeView:
                Instance.ShowText("Brew Menu",
                    "Here you can view a list of all Recipes available to you.\n\n[e79e00]Tap View to see Recipe details.[-]",
                    UIAnchor.Side.Bottom, 0, 0.25f);
                break;
            case ETutorialStep.RecipeFill:
                // Stop animation of all staff because the TweenText doesn't animate when pause button is pressed
                foreach (CharacterBase c in FizMain.staff)
                {
                    c.controller.SpriteAnimation.animateDuringPause = false;
                }

                Instance.ShowText("Brew Menu",
                    "Recipes are made by arranging specific ingredients in specific patterns.  You can place ingredients one by one from the Ingredients tab, or Fill them all at once.\n\n[e79e00]Tap Fill to automatically place ingredients.[-]",
                    UIAnchor.Side.Bottom, 0.2f, 0.25f);
                break;
            case ETutorialStep.ClickPurchaseIngredientsBuy:
                // When the purchase modal is not visible, this step is skipped: Advance runs the
                // next step's setup before this break is reached, and nothing is shown for this
                // step.
                if (!PurchaseIngredientsModal.Instance.Visible)
                {
                    Advance();
                    break;
                }
                Instance.ShowText("Purchase Ingredients",
                    "If you don't own all of the ingredients, this screen allows you to buy them all at once.\n\n[e79e00]Tap Buy.[-]",
                    UIAnchor.Side.Right, -0.29f, -0.08f);
                PurchaseIngredientsModal.Instance.HighlightPurchaseButton();
                break;
            case ETutorialStep.ClickBrewMenuNext:
                Instance.ShowText("Filled Recipe",
                    "Now that a Recipe is prepared, you can proceed.\n\n[e79e00]Tap Next.[-]", UIAnchor.Side.Bottom, 0.135f,
                    0.25f);
                BrewMenu.Instance.HighlightNextButton();
                break;
            case ETutorialStep.ReadAboutJobs:
                Instance.ShowText("Jobs",
                    "On this page, you assign each of your Employees one of the four brewing jobs.\n\nJobs are shown at the bottom left.  The selected job, Cleaning, has a flashing yellow background.",
                    UIAnchor.Side.Center, 0.18f, 0.2f, "Next",
                    Instance.Advance);
                Spotlight.Instance.Highlight(Instance.ButtonGo, true, true);
                // Deferred and re-checked, so if the player has already tapped Next, the jobs grid
                // highlight is not switched on during a later step.
                Utils.CallLater(() =>
                {
                    if (Instance.SessionTutorialStep == ETutorialStep.ReadAboutJobs)
                    {
                        BrewMenu.Instance.JobsGridHighlightVisible = true;
                    }
                });
                break;
            case ETutorialStep.ReadAboutAttributes:
                Instance.ShowText("Required Attributes",
                    "Employee attributes are shown above, with required attributes for the job highlighted in yellow.  The Cleaning job requires Patience.\n\nChoosing the Employee with the highest attributes for each job improves your brew.",
                    UIAnchor.Side.Center, 0.13f, -0.21f, "Next", Instance.Advance);
                Spotlight.Instance.Highlight(Instance.ButtonGo, true, true);
                // Swaps the jobs-grid highlight from the previous step for the stats-table
                // highlight.
                BrewMenu.Instance.JobsGridHighlightVisible = false;
                BrewMenu.Instance.StatsTableHighlightVisible = true;
                break;
            case ETutorialStep.AssignJob:
                BrewMenu.Instance.StatsTableHighlightVisible = false;
                // Hiding first clears the description label, so ShowText cannot take its same-text
                // early return and the panel animation always replays here.
                HideTextAndSpotlight();
                Instance.ShowText("Job Assignment",
                    "To assign jobs to Employees, drag a job from the left to the square under an Employee to the right.\n\n[e79e00]Try it now with the Cleaning Job.[-]",
                    UIAnchor.Side.Center, 0, 0.17f);
                Spotlight.Instance.Highlight(BrewMenu.Instance.CleaningJobItem.PrefabGo, true, false);
                break;
            case ETutorialStep.AssignAllJobs:
                Instance.ShowText("Job Assigned!",
                    "Well done!\n\n[e79e00]Now assign the remaining jobs to the other Employees.[-]", UIAnchor.Side.Center,
                    0, 0.17f);
                // The spotlight targets the whole menu background and is then set invisible,
                // because the player may drag jobs to any employee.
                Spotlight.Instance.Highlight(BrewMenu.Instance.Bg, true, false);
                Spotlight.Instance.SetSpotlightInvisible();
                break;
            case ETutorialStep.ClickBrewMenuNext2:
                Instance.ShowText("All Jobs Assigned",
                    "Now that every job is assigned, you can proceed to the Batch Review page.\n\n[e79e00]Tap Next.[-]", UIAnchor.Side.Center,
                    0, 0.17f);
                BrewMenu.Instance.HighlightNextButton();
                break;
            case ETutorialStep.ReadAboutReview:
                Instance.ShowText("Review",
                    "This screen allows you to review the Batch you are about to brew and to spend your Team's Craft Points.",
                    UIAnchor.Side.Center, 0, 0, "Next", Instance.Advance);
                Spotlight.Instance.Highlight(Instance.ButtonGo, true, true);
                break;
            case ETutorialStep.ReadAboutCraftPoints:
                Instance.ShowText("Craft Points",
                    "Craft Points are contributed by each Employee's Craft attribute and improve your Batch in various ways.\n\nYou can allocate them differently each time you brew.",
                    UIAnchor.Side.Left, 0.35f, -0.07f, "Next", Instance.Advance);
                Spotlight.Instance.Highlight(Instance.ButtonGo, true, true);
                break;
            case ETutorialStep.SpendCraftPoints:
                Instance.ShowText("Spend Points",
                    "This time, let's spend them on Increase Yield, which boosts the number of beers made this Batch.\n\n[e79e00]Tap the + Button to spend all the points.[-]",
                    UIAnchor.Side.Center, 0, -0.22f);
                Spotlight.Instance.Highlight(BrewMenu.Instance.CraftYieldPlusButton, true, false);
                break;
            case ETutorialStep.ClickToStartBrewing:
                Instance.ShowText("Ready to Brew",
                    "Now that all Craft Points have been spent, you can start brewing.\n\n[e79e00]Tap Brew.[-]", UIAnchor.Side.Center, 0, 0);
                Spotlight.Instance.Highlight(BrewMenu.Instance.BrewButton, true, false);
                break;
            case ETutorialStep.WaitForBrewingToFinish:
                // Save point. The menu button is hidden while brewing, and Okay only hides the
                // panel without advancing. The spotlight on Okay is applied after a delay of 0.5,
                // and only if the step is still WaitForBrewingToFinish.
                SaveTutorialProgress();
                TopBarMenu.Instance.MainButtonVisible = false;
                Instance.ShowText("Brewing",
                    "Now watch as your team brews this Batch of beer!\n\nFloating numbers show when an Employee adds Quality Points to the Batch.  They help your beer sell better in markets and perform better at competitions.",
                    UIAnchor.Side.Center, 0, 0, "Okay", Instance.HideTextAndSpotlight);
                Spotlight.Instance.Hide();
                Utils.CallLater(() =>
                {
                    if (Instance.SessionTutorialStep == ETutorialStep.WaitForBrewingToFinish)
                    {
                        Spotlight.Instance.Highlight(Instance.ButtonGo, true, true);
                    }
                }, 0.5f);
                break;
            case ETutorialStep.SendToMarket:
                SaveTutorialProgress();
                Instance.ShowText("Batch Complete",
                    "Once a Batch is completed, your Employees are awarded XP and you can sell the Batch or save it for later.  Let's send this Batch straight to market.\n\n[e79e00]Tap Send to Market.",
                    UIAnchor.Side.Right, -0.28f, -0.095f);
                BatchCompleteModal.Instance.HighlightMarketButton();
                break;
            case ETutorialStep.ClickDoResearchFromMenu:
                // Stops the game clock during the marketplace steps; the ClickBatchDetailX step
                // starts it again.
                FizMain.Instance.GameClockEnabled = false;
                SaveTutorialProgress();
                MarketplaceMenu.Instance.HighlightResearchButton();
                Instance.ShowText("Marketplaces",
                    "You choose where to sell your beer.\n\nDetails of the selected Marketplace are shown on the right.  Some info is public knowledge, while some must be researched.\n\n[e79e00]Tap Do Research.[-]",
                    UIAnchor.Side.TopLeft, 0.3f, -0.24f);
                break;
            case ETutorialStep.ClickInstantOption:
                Instance.ShowText("Market Research",
                    "Research can help you determine what types of beer will sell well and how you should price your beer.  You select what information to discover with your research, and how fast.\n\n[e79e00]Select the Instant option.[-]",
                    UIAnchor.Side.Bottom, -0.1f, 0.26f);
                MarketResearchModal.Instance.HighlightInstantOption();
                break;
            case ETutorialStep.ClickDoResearchFromModal:
                Instance.ShowText("Market Research",
                    "For now, we'll leave the other options default and learn about this market's customers.\n\n[e79e00]Tap Research.[-]");
                MarketResearchModal.Instance.HighlightResearchButton();
                break;
            case ETutorialStep.ClickSellBatch:
                SaveTutorialProgress();
                Instance.ShowText("Sell Batch",
                    "When shopping, customers compare your beer to the others in the market.  They judge each beer based on a mix of Quality Points, price markup, and their favorite styles and flavors of beer, then buy the one they think is best.\n\n[e79e00]Tap Sell.[-]",
                    UIAnchor.Side.BottomRight, -0.28f, 0.32f);
                MarketplaceMenu.Instance.HighlightSellButton();
                break;
            case ETutorialStep.ClickBeginSale:
                Instance.ShowText("Terms of Sale",
                    "You choose how much of your beer to sell, and at what price.  Market research can help with these decisions.  This time, we'll sell it priced so everyone can afford to buy some.\n\n[e79e00]Tap Begin Sale.[-]",
                    UIAnchor.Side.BottomRight, -0.28f, 0.32f);
                TermsOfSaleMenu.Instance.HighlightBeginButton();
                break;
            case ETutorialStep.ClickBatchDetailX:
                // The clock restarts so sales can run. If the player is still on this step after a
                // delay of 30, the clock is stopped again.
                FizMain.Instance.GameClockEnabled = true;
                SaveTutorialProgress();
                Instance.ShowText("Batch Details",
                    "This Batch is now available to buy until stock sells out or expires from being on the shelf too long.  Although you won't see them, customers continuously shop at markets while the game is unpaused.\n\n[e79e00]Tap the X to exit.[-]",
                    UIAnchor.Side.Right, -0.3f, -0.05f);
                BatchDetailModal.Instance.HighlightX();

                Utils.CallLater(() =>
                {
                    if (Instance.SessionTutorialStep == ETutorialStep.ClickBatchDetailX)
                    {
                        FizMain.Instance.GameClockEnabled = false;
                    }
                }, 30);
                break;
            case ETutorialStep.DoneNewUserTutorial:
                // This case saves nothing itself; PostEndTutorial saves the finished step. Okay
                // leads to the same PreEndTutorial ending that SkipTutorial uses.
                FizMain.Instance.GameClockEnabled = false;
                TopBarMenu.Instance.MainButtonVisible = true;
                NotificationBanner.Instance.Enabled = false;
                Spotlight.Instance.Highlight(Instance.ButtonGo, true, true);

                Instance.ShowText("End of Tutorial",
                    "Use profit gained from sales to improve your brewery with new Employees, Recipes, Equipment, and Marketplaces.\n\n[e79e00]When unsure what to do next, try checking Menu > Challenges.[-]",
                    UIAnchor.Side.Center, 0, 0, "Okay", () =>
                    {
                        Instance.HideTextAndSpotlight();
                        PreEndTutorial();
                    });
                break;
        }
    }

    /// <summary>
    /// Moves to the next ETutorialStep by integer value, so the order of the enum's values is the
    /// tutorial's order. It then runs that step's setup, which may call Advance again.
    /// </summary>
    public void Advance()
    {
        int step = (int) SessionTutorialStep;
        step++;
        SessionTutorialStep = (ETutorialStep) step;

        HandleCurrentStep();

        // The delayed check captures the new step number and, after a delay of 10, reruns the
        // setup if the step has not changed. The brewing wait and the final step are left out
        // because their panels only hide or end the tutorial.
        if (SessionTutorialStep != ETutorialStep.WaitForBrewingToFinish && SessionTutorialStep != ETutorialStep.DoneNewUserTutorial)
        {
            // Failsafe to help if noob gets stuck
            Utils.CallLater(() => { CheckIfStuck(step); }, 10);
        }
    }

    /// <summary>
    /// Reruns HandleCurrentStep only when no advance happened since the check was scheduled.
    /// ShowText ignores a description equal to the one shown, so a rerun keeps the current panel
    /// and callback, but it reapplies spotlights and highlights and repeats that step's save call.
    /// CheckIfStuck schedules no further check itself.
    /// </summary>
    public void CheckIfStuck(int onStep)
    {
        if ((int) SessionTutorialStep == onStep)
        {
            HandleCurrentStep();
        }
    }

    /// <summary>
    /// Teardown shared by both shown ending paths. It removes the music button, restores the pause
    /// button and game clock, saves the step (DoneNewUserTutorial on both paths), re-enables
    /// notifications and challenge alerts, evaluates misc challenges for the user and stores the
    /// analytics choice.
    /// </summary>
    private void PostEndTutorial(bool analyticsEnabled)
    {
        UnityEngine.Object.Destroy(_musicVolumeButton);
        _musicVolumeButton = null;

        FizMain.Instance.pauseButton.Visible = true;
        FizMain.Instance.GameClockEnabled = true;
        SaveTutorialProgress();
        NotificationBanner.Instance.Enabled = true;
        MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeMisc>(FizMain.User);
        ChallengeAlert.Instance.Enabled = true;
        OptionsManager.Instance.analyticsEnabled = analyticsEnabled;
    }

    public void PreEndTutorial()
    {
        // On a repeat playthrough the analytics prompt is skipped and the current option is passed
        // through unchanged.
        if (FizMain.User.playthru > 1)
        {
            PostEndTutorial(OptionsManager.Instance.analyticsEnabled);
            return;
        }

        // Hides the tutorial panel before the first analytics modal appears.
        Instance.HideTextAndSpotlight();

        // Modals chain inside button handlers: each handler hides its own modal before building
        // the next. Yes grants 1000 soft cash and passes true. No leads to an offer where Okay,
        // Fine grants 750 and passes true, and No! passes false. Each path calls PostEndTutorial
        // once, from the last modal's button.
        ModalBase permissionModal = new ModalBase();
        permissionModal.PrefabGo.name = "AnalyticsPermissionModal";
        // Each modal destroys itself once hidden and has the game clock disabled while it is
        // shown.
        permissionModal.DestroyOnHide = true;
        permissionModal.DisableGameClockOnShow = true;
        permissionModal.AddButton("Yes", go =>
        {
            permissionModal.Hide();

            ModalBase grantedModal = new ModalBase();
            grantedModal.PrefabGo.name = "AnalyticsGrantedModal";
            grantedModal.DestroyOnHide = true;
            grantedModal.DisableGameClockOnShow = true;
            grantedModal.AddButton("Okay", go2 =>
            {
                // The reward is granted before the modal hides and before PostEndTutorial turns
                // the clock back on.
                MetaReward reward = new MetaReward();
                reward.id = -6;
                reward.Name = "AnalyticsReward";
                reward.overrideDescription = "Analytics Allowance Reward";
                reward.softCash = 1000;
                reward.showNotification = true;
                MetaRewardManager.Instance.GetReward(reward, null, null);

                grantedModal.Hide();
                PostEndTutorial(true);
            });
            grantedModal.SetDimensions(760, 400);
            grantedModal.SetText("Woot!",
                    "Thank you!  Have [ffffff]`[-]1000 on us.\n\nAlso, if you change your mind later, you can always disable analytics via the Options menu.\n\nEnjoy the game!");
            grantedModal.Show();
            grantedModal.HideX();
        });
        permissionModal.AddButton("No", go =>
        {
            permissionModal.Hide();

            ModalBase refusedModal = new ModalBase();
            refusedModal.PrefabGo.name = "AnalyticsRefusedModal";
            refusedModal.DestroyOnHide = true;
            refusedModal.DisableGameClockOnShow = true;
            refusedModal.AddButton("Okay, Fine", go2 =>
            {
                refusedModal.Hide();

                ModalBase bribeGrantedModal = new ModalBase();
                bribeGrantedModal.PrefabGo.name = "AnalyticsBribeGrantedModal";
                bribeGrantedModal.DestroyOnHide = true;
                bribeGrantedModal.DisableGameClockOnShow = true;
                bribeGrantedModal.AddButton("Okay", go3 =>
                {
                    // Same pattern as the Yes path, with its own reward id and amount.
                    MetaReward reward = new MetaReward();
                    reward.id = -5;
                    reward.Name = "AnalyticsBribe";
                    reward.overrideDescription = "Analytics Allowance Bribe";
                    reward.softCash = 750;
                    reward.showNotification = true;
                    MetaRewardManager.Instance.GetReward(reward, null, null);

                    bribeGrantedModal.Hide();
                    PostEndTutorial(true);
                });
                bribeGrantedModal.SetDimensions(760, 360);
                bribeGrantedModal.SetText("Woot!",
                    "Excellent!  Nice doing business with you.\n\nRemember, you can always disable analytics later from the Options menu.\n\nEnjoy the game!");
                bribeGrantedModal.Show();
                bribeGrantedModal.HideX();
            });
            refusedModal.AddButton("No!", go2 =>
            {
                refusedModal.Hide();

                ModalBase refusedAgainModal = new ModalBase();
                refusedAgainModal.PrefabGo.name = "AnalyticsRefusedAgainModal";
                refusedAgainModal.DestroyOnHide = true;
                refusedAgainModal.DisableGameClockOnShow = true;
                refusedAgainModal.AddButton("Okay", go3 =>
                {
                    refusedAgainModal.Hide();
                    // The only path that stores analytics as disabled.
                    PostEndTutorial(false);
                });
                refusedAgainModal.SetDimensions(760, 280);
                refusedAgainModal.SetText("Alright!", "We completely understand.  Sorry for pestering you.\n\nEnjoy the game!", false);
                refusedAgainModal.Show();
                refusedAgainModal.HideX();
            });
            refusedModal.SetDimensions(760, 330);
            refusedModal.SetText("Then, a Proposition!",
                "What if we bribe you with [ffffff]`[-]750?  That's nearly enough to buy a new Recipe!\n\nYou can always disable analytics later under the Options menu.", false);
            refusedModal.Show();
            refusedModal.HideX();
        });
        permissionModal.SetDimensions(760, 400);
        permissionModal.SetText("One More Thing...",
                string.Format("Can we enable analytics?  The analytics system issues reports like:\n\n[{0}]\"Error #57 happened to a user in New York, New York.\"[-]\n\nThese reports help us fix problems with the game and are completely anonymous.\n\nWhat do you think?",
                "e79e00"), false);
        permissionModal.Show();
        permissionModal.HideX();
    }

    /// <summary>
    /// Centered panel with no offset and no button.
    /// </summary>
    public void ShowText(string title, string description)
    {
        ShowText(title, description, UIAnchor.Side.Center, 0, 0);
    }

    /// <summary>
    /// Passes no button text and a null callback, so the panel button stays hidden.
    /// </summary>
    public void ShowText(string title, string description, UIAnchor.Side side, float offsetX = 0, float offsetY = 0)
    {
        ShowText(title, description, side, offsetX, offsetY, string.Empty, null);
    }

    public void ShowText(string title, string description, UIAnchor.Side side, float offsetX, float offsetY, string buttonText,
        System.Action onClick)
    {
        // A description equal to the one shown makes the whole call a no-op, so the earlier title,
        // position and callback stay in place. HideText clears the label so the same text can be
        // shown again later.
        if (string.Compare(description, _descriptionLabel.text) == 0)
        {
            return;
        }

        // EnableThenPlay activates the panel before playing the intro clip, and DoNotDisable
        // leaves it active when the clip ends.
        ActiveAnimation.Play(_textGo.GetComponent<Animation>(), kAnimationName, AnimationOrTween.Direction.Forward,
            AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);

        _titleLabel.text = title;
        _descriptionLabel.text = description;
        _buttonLabel.text = buttonText;
        _onClick = onClick;

        // Position comes from the anchor side plus offsets set through relativeOffset.
        _textGoAnchor.side = side;
        _textGoAnchor.relativeOffset.x = offsetX;
        _textGoAnchor.relativeOffset.y = offsetY;

        // The button is shown only when a callback exists. With null, its label is still set but
        // the button stays inactive.
        _button.SetActiveRecursively(_onClick != null);
    }

    /// <summary>
    /// Clearing the description lets a later ShowText with the same text pass its equality check.
    /// </summary>
    public void HideText()
    {
        _descriptionLabel.text = string.Empty;
        NGUITools.SetActive(_textGo, false);
    }

    public void HideTextAndSpotlight()
    {
        HideText();
        Spotlight.Instance.Hide();
    }

    /// <summary>
    /// Calls the handler stored by the latest effective ShowText; with none stored, a click does
    /// nothing.
    /// </summary>
    private void OnButtonClicked(GameObject go)
    {
        if (_onClick != null)
        {
            _onClick();
        }
    }

    /// <summary>
    /// Adds a new player batch, marked at market, worked by the user's first four staff, so
    /// FizMain.User.staffIds must hold at least four ids. Each worker gets a quarter of
    /// debugQuality; for example, 100 gives 25 apiece. The roll count is set to
    /// kNumQualityRollsAllowed, and FinalizeBatch runs only when doFinalize is true.
    /// </summary>
    public MetaBeerBatch GenerateBatch(float debugQuality, int recipeId, int units, bool doFinalize)
    {
        MetaBeerBatch batch = MetaBeerBatchManager.Instance.AddNewPlayerItem();

        batch.workers[0] = new BatchWorker();
        batch.workers[1] = new BatchWorker();
        batch.workers[2] = new BatchWorker();
        batch.workers[3] = new BatchWorker();
        batch.workers[0].InitWorker(FizMain.User.staffIds[0]);
        batch.workers[1].InitWorker(FizMain.User.staffIds[1]);
        batch.workers[2].InitWorker(FizMain.User.staffIds[2]);
        batch.workers[3].InitWorker(FizMain.User.staffIds[3]);

        batch.monthsAtBrewStart = FizMain.User.GetMonths();
        batch.metaRecipeId = recipeId;
        batch.InitializeBatch();
        batch.state = EBatchState.AtMarket;
        foreach (BatchWorker worker in batch.workers)
        {
            // Set after InitializeBatch, so these qualities are the values the workers end up
            // with.
            worker.quality = debugQuality / 4;
        }

        batch.numTimesRolledForQuality = MetaBeerBatch.kNumQualityRollsAllowed;

        if (doFinalize)
        {
            batch.FinalizeBatch();
        }

        // Name and unit counts are set after the optional finalize, so these are the values the
        // batch keeps. Units, yield and remaining all get the same number, which is 0 from
        // SkipTutorial.
        batch.Name = "001-A";
        batch.units = batch.unitsYield = batch.unitsRemaining = units;
        // Flags the batch manager dirty after all fields are set.
        MetaBeerBatchManager.Instance.Dirty = true;

        return batch;
    }
}
