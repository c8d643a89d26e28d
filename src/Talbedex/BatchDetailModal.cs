/*
 * Displays one brewed batch in a reusable singleton modal with three tabs: brewing info (per-job
 * employee stats and triggered effects), a sales and profit breakdown, and customer feedback built
 * from gossip counts. Init runs once to find every widget and hook up the buttons. Populate must
 * set Batch before Show or Update run, because both read it without checks. While the modal is
 * shown, Update runs every frame to refresh the buttons and the details text for the current tab,
 * and TabClicked decides which panel is active. Swipes call ChangePage, which asks BatchesMenu for
 * the neighbouring batch while keeping the current tab. Hide undoes the per-show subscriptions and
 * resets the per-viewing state.
 */
using System;
using System.Linq;
using MetaFiz;
using UnityEngine;

namespace Talbedex {
    public class BatchDetailModal : ModalBase {
        /// <summary>
        /// Pooled effect rows, released and refilled on every Show so rows are reused rather than
        /// recreated.
        /// </summary>
        readonly InstancePool<EffectListItem> _effectListItemPool = new InstancePool<EffectListItem>();
        /// <summary>
        /// Pooled gossip rows for the feedback grid, released and refilled whenever
        /// PopulateFeedbackList rebuilds.
        /// </summary>
        readonly InstancePool<GossipListItem> _itemPool = new InstancePool<GossipListItem>();
        GameObject _subPrefabGo;
        UILabel _titleLabel;
        UILabel _detailsLabel;
        UILabel _detailsContentsLabel;
        UILabel _marketButtonLabel;
        GameObject _marketButton;
        GameObject _recycleButton;
        GameObject _saleInfo;
        UILabel _salesLabel;
        UILabel _recyclingLabel;
        UILabel _comissionLabel;
        UILabel _stockFeeLabel;
        UILabel _supplyCostLabel;
        UILabel _laborCostLabel;
        UILabel _profitLabel;
        Color _positiveColor;
        Color _negativeColor;
        GameObject _brewInfo;
        UILabel _craftQualityLabel;
        UILabel _craftSpeedLabel;
        UILabel _craftYieldLabel;
        UITable _statsTable;
        UIGrid _employeeGrid;
        RecipePreviewBar _statBarIntelligence;
        UILabel _statLabelIntelligence;
        RecipePreviewBar _statBarDexterity;
        UILabel _statLabelDexterity;
        RecipePreviewBar _statBarPatience;
        UILabel _statLabelPatience;
        RecipePreviewBar _statBarCraft;
        UILabel _statLabelCraft;
        RecipePreviewBar _statBarQuality;
        UILabel _statLabelQuality;

        UISprite _leftTab;
        UISprite _rightTab;
        UISprite _feedbackTab;

        UILabel _rightTabLabel;
        UILabel _leftTabLabel;
        UILabel _feedbackTabLabel;

        /// <summary>
        /// Tab sprite GameObject that was last applied. TabClicked compares against it to skip
        /// repeat clicks, and Update uses it to choose which text to build.
        /// </summary>
        GameObject _currentTab;

        BatchDetailEmployeeItem _cleanerEmployeeItem;
        BatchDetailEmployeeItem _masherBoilerEmployeeItem;
        BatchDetailEmployeeItem _fermenterEmployeeItem;
        BatchDetailEmployeeItem _packagerEmployeeItem;

        UIDraggablePanel _effectsScrollview;
        UITable _effectsTable;
        UIDraggablePanel _effectsScrollviewLarge;
        UITable _effectsTableLarge;
        
        /// <summary>
        /// Keeps the poor-sales tip to one attempt per viewing, since Update runs every frame. Hide
        /// clears it.
        /// </summary>
        bool _triedToShowPoorSalesTipThisViewing;
        /// <summary>
        /// Set by ChangePage so that the next Show keeps the current tab instead of resetting to
        /// the brew tab. Show consumes it once.
        /// </summary>
        bool _doNotChangeTabOnNextShow;

        /// <summary>
        /// Level time of the last Hide. Show uses it to detect a quick switch to another batch.
        /// </summary>
        float _timeAtLastHide;
        /// <summary>
        /// Id of the batch shown before the last Hide, compared in Show to detect a change of
        /// batch.
        /// </summary>
        int _lastPopulatedBatchId;

        GameObject _feedback;
        UIGrid _feedbackGrid;
        UIDraggablePanel _feedbackDragPanel;
        UILabel _noGossipLabel;
        /// <summary>
        /// Seconds accumulated by PeriodicallyRefreshList since the last feedback rebuild.
        /// </summary>
        float _accumulatedTime;

        public static BatchDetailModal Instance {
            get { return Singleton<BatchDetailModal>.Instance; }
        }

        public MetaBeerBatch Batch { get; private set; }

        /// <summary>
        /// Builds the contents prefab under PrefabGo once and caches every label, bar and tab.
        /// Because DestroyOnHide is false, these references stay valid across all later Show and
        /// Hide cycles.
        /// </summary>
        public override void Init() {
            base.Init();
            SetDimensions(940, 590);
            // The background and close button are shifted down by the same 27 units so they stay
            // aligned with each other.
            _background.transform.SetLocalPositionY(-27);
            _x.transform.SetLocalPositionY(_x.transform.localPosition.y - 27);
            _subPrefabGo = Utils.InstantiateGameObject("Prefabs/Modals/BatchDetailModalContents", PrefabGo.transform);
            _titleLabel = _subPrefabGo.transform.Find("TitleLabel").GetComponent<UILabel>();
            _detailsLabel = _subPrefabGo.transform.Find("DetailsLabel").GetComponent<UILabel>();
            _detailsContentsLabel = _subPrefabGo.transform.Find("DetailsContentsLabel").GetComponent<UILabel>();
            _marketButton = _subPrefabGo.transform.Find("MarketButton").gameObject;
            _marketButtonLabel = _marketButton.transform.Find("Label").GetComponent<UILabel>();
            _recycleButton = _subPrefabGo.transform.Find("RecycleButton").gameObject;
            _saleInfo = _subPrefabGo.transform.Find("SaleInfo").gameObject;
            _salesLabel = _saleInfo.transform.Find("SalesLine/AmountLabel").GetComponent<UILabel>();
            _recyclingLabel = _saleInfo.transform.Find("RecyclingLine/AmountLabel").GetComponent<UILabel>();
            _comissionLabel = _saleInfo.transform.Find("ComissionLine/AmountLabel").GetComponent<UILabel>();
            _stockFeeLabel = _saleInfo.transform.Find("StockLine/AmountLabel").GetComponent<UILabel>();
            _supplyCostLabel = _saleInfo.transform.Find("SupplyLine/AmountLabel").GetComponent<UILabel>();
            _laborCostLabel = _saleInfo.transform.Find("LaborLine/AmountLabel").GetComponent<UILabel>();
            _profitLabel = _saleInfo.transform.Find("ProfitLine/AmountLabel").GetComponent<UILabel>();
            _brewInfo = _subPrefabGo.transform.Find("BrewInfo").gameObject;
            _craftQualityLabel = _brewInfo.transform.Find("CraftQualityLabel").GetComponent<UILabel>();
            _craftSpeedLabel = _brewInfo.transform.Find("CraftSpeedLabel").GetComponent<UILabel>();
            _craftYieldLabel = _brewInfo.transform.Find("CraftYieldLabel").GetComponent<UILabel>();
            _statsTable = _brewInfo.transform.Find("StatsTable").GetComponent<UITable>();
            _employeeGrid = _brewInfo.transform.Find("EmployeeGrid").GetComponent<UIGrid>();
            // The first three stat bars belong to _statsTable, so only they are laid out again
            // when EmployeeItemClicked calls Reposition. The craft and quality bars sit directly
            // under _brewInfo.
            _statBarIntelligence = new RecipePreviewBar(_statsTable.transform.Find("StatBar1").gameObject);
            _statLabelIntelligence = _statBarIntelligence.Go.transform.Find("StatNumber").GetComponent<UILabel>();
            _statBarDexterity = new RecipePreviewBar(_statsTable.transform.Find("StatBar2").gameObject);
            _statLabelDexterity = _statBarDexterity.Go.transform.Find("StatNumber").GetComponent<UILabel>();
            _statBarPatience = new RecipePreviewBar(_statsTable.transform.Find("StatBar3").gameObject);
            _statLabelPatience = _statBarPatience.Go.transform.Find("StatNumber").GetComponent<UILabel>();
            _statBarCraft = new RecipePreviewBar(_brewInfo.transform.Find("StatBar4").gameObject);
            _statLabelCraft = _statBarCraft.Go.transform.Find("StatNumber").GetComponent<UILabel>();
            _statBarQuality = new RecipePreviewBar(_brewInfo.transform.Find("StatBar5").gameObject);
            _statLabelQuality = _statBarQuality.Go.transform.Find("StatNumber").GetComponent<UILabel>();
            // Each bar starts at a full value with its own colour. EmployeeItemClicked later
            // replaces the value for the selected worker.
            _statBarIntelligence.Set(1f, "00ADA7");
            _statBarDexterity.Set(1f, "A0E0A9");
            _statBarPatience.Set(1f, "FFEB79");
            _statBarCraft.Set(1f, "C24704");
            _statBarQuality.Set(1f, "ffbd00");
            _statBarIntelligence.SetRange(0f, 0f, "ffffff", "ffffff");
            _statBarDexterity.SetRange(0f, 0f, "ffffff", "ffffff");
            _statBarPatience.SetRange(0f, 0f, "ffffff", "ffffff");
            _statBarCraft.SetRange(0f, 0f, "ffffff", "ffffff");
            _statBarQuality.SetRange(0f, 0f, "ffffff", "ffffff");
            // One item per brewing job, all under the same grid. EmployeeItemClicked switches on
            // each item's JobType to pick a worker and a set of stats.
            _cleanerEmployeeItem = new BatchDetailEmployeeItem(_employeeGrid.transform);
            _masherBoilerEmployeeItem = new BatchDetailEmployeeItem(_employeeGrid.transform);
            _fermenterEmployeeItem = new BatchDetailEmployeeItem(_employeeGrid.transform);
            _packagerEmployeeItem = new BatchDetailEmployeeItem(_employeeGrid.transform);
            _cleanerEmployeeItem.ShowSpriteForJob(EBatchState.Cleaning);
            _masherBoilerEmployeeItem.ShowSpriteForJob(EBatchState.MashingBoiling);
            _fermenterEmployeeItem.ShowSpriteForJob(EBatchState.Fermenting);
            _packagerEmployeeItem.ShowSpriteForJob(EBatchState.Packaging);
            _feedbackTab = _subPrefabGo.transform.Find("FeedbackTab").GetComponent<UISprite>();
            _feedbackTabLabel = _subPrefabGo.transform.Find("FeedbackTabLabel").GetComponent<UILabel>();
            _leftTab = _subPrefabGo.transform.Find("LeftTab").GetComponent<UISprite>();
            _rightTab = _subPrefabGo.transform.Find("RightTab").GetComponent<UISprite>();
            _leftTabLabel = _subPrefabGo.transform.Find("LeftTabLabel").GetComponent<UILabel>();
            _rightTabLabel = _subPrefabGo.transform.Find("RightTabLabel").GetComponent<UILabel>();
            _effectsScrollview = _subPrefabGo.transform.Find("BrewInfo/EffectsScrollview").GetComponent<UIDraggablePanel>();
            _effectsTable = _effectsScrollview.transform.Find("UITable").GetComponent<UITable>();
            _effectsScrollviewLarge = _subPrefabGo.transform.Find("BrewInfo/EffectsScrollviewLarge").GetComponent<UIDraggablePanel>();
            _effectsTableLarge = _effectsScrollviewLarge.transform.Find("UITable").GetComponent<UITable>();
            _positiveColor = NGUITools.ParseColor("00610c");
            _negativeColor = NGUITools.ParseColor("9e1111");
            _feedback = _subPrefabGo.transform.Find("Feedback").gameObject;
            _feedbackGrid = _feedback.transform.Find("Scrollview/Grid").GetComponent<UIGrid>();
            _feedbackDragPanel = _feedback.transform.Find("Scrollview").GetComponent<UIDraggablePanel>();
            _noGossipLabel = _feedback.transform.Find("noGossipLabel").GetComponent<UILabel>();

            UIEventListener.Get(_marketButton).onClick += MarketButtonClicked;
            UIEventListener.Get(_recycleButton).onClick += RecycleButtonClicked;
            UIEventListener.Get(_leftTab.gameObject).onClick += TabClicked;
            UIEventListener.Get(_rightTab.gameObject).onClick += TabClicked;
            // All three tabs share one handler, which tells them apart by the clicked GameObject.
            UIEventListener.Get(_feedbackTab.gameObject).onClick += TabClicked;
            SetText(string.Empty, string.Empty);
            // Keeps this singleton modal alive after Hide so the cached widgets can be reused.
            DestroyOnHide = false;
            NGUITools.SetActive(PrefabGo, false);
        }

        /// <summary>
        /// The button acts on the batch state. At market it confirms pulling the remaining stock
        /// through RecycleBatch. Otherwise it hands the batch to TermsOfSaleMenu and opens the
        /// marketplace menu.
        /// </summary>
        void MarketButtonClicked(GameObject go) {
            if (Batch.state == EBatchState.AtMarket) {
                RecycleBatch(
                    "Pull Remaining Stock?",
                    string.Format("The remaining {0} units will be cleared from the Marketplace and destroyed.\n\nYou will be refunded [ffffff]`[-][00610c]{1:F0}[-] for Recycling.", Batch.unitsRemaining, Batch.GetCurrentRecyclingValue()),
                    "Remove");
            }
            else {
                // Hide runs first, so the batch id is recorded and the BatchesMenu elements are
                // restored before the menu changes.
                Hide();
                MenuBaseSingleton<TermsOfSaleMenu>.Instance.Batch = Batch;
                UIManager.Instance.ChangeMenu(MenuBaseSingleton<MarketplaceMenu>.Instance);
            }
        }

        void RecycleButtonClicked(GameObject go) {
            RecycleBatch(
                "Recycle This Batch?",
                string.Format("The entire batch will be destroyed and storage space made available.\n\nYou will be refunded [ffffff]`[-][00610c]{0:F0}[-] for Recycling.", Batch.GetCurrentRecyclingValue()),
                "Recycle");
        }

        /// <summary>
        /// Builds a throwaway confirmation modal with an action button and Cancel. Unlike this
        /// modal, it is destroyed when hidden.
        /// </summary>
        void RecycleBatch(string title, string message, string actionButtonText) {
            var modal = new ModalBase();
            modal.PrefabGo.name = "RecycleBatchModal";
            modal.SetDimensions(800, 400);
            modal.AddButton(actionButtonText, obj => {
                modal.Hide();
                Audio.Instance.PlaySfx("box", 1f, 0.2f, false);
                // A batch with a marketplace is removed through that marketplace. Otherwise it is
                // recycled directly and the storage menu is refreshed to show the freed space.
                if (Batch.GetMarketplace() != null) {
                    Batch.GetMarketplace().RemoveBatch(Batch, EBatchState.RemovedByUser);
                }
                else {
                    MetaBeerBatchExtensionsClient.Recycle(Batch, EBatchState.RemovedByUser);
                    MenuBaseSingleton<StorageMenu>.Instance.Refresh();
                }
            });
            modal.AddButton("Cancel", obj => { modal.Hide(); });
            modal.SetText(title, message);
            modal.DestroyOnHide = true;
            modal.DisableGameClockOnShow = true;
            modal.Show();
        }

        /// <summary>
        /// Show resets to the brew tab unless _doNotChangeTabOnNextShow is set, so the switch to
        /// the sales tab must come after it.
        /// </summary>
        public void ShowSalesInfo() {
            Show();
            TabClicked(_rightTab.gameObject);
        }

        public void HighlightX() {
            // Spotlights the close button. Closing the modal at the ClickBatchDetailX tutorial
            // step advances the tutorial in Hide.
            Spotlight.Instance.Highlight(_x, true, true);
        }

        public override void Show(EAnimationStyle style) {
            base.Show(style);
            MenuBaseSingleton<BatchesMenu>.Instance.ElementsVisible = false;
            // Update is hooked into the frame loop only while shown. Hide removes it again.
            FizMain.Instance.onUpdate += Update;
            if (!_doNotChangeTabOnNextShow) {
                // Setting the sales tab as current first guarantees that TabClicked does not
                // return early when the brew tab was already current, so the brew tab is always
                // reapplied.
                _currentTab = _rightTab.gameObject;
                TabClicked(_leftTab.gameObject);
            }
            _doNotChangeTabOnNextShow = false;
            // Effect rows are rebuilt from scratch on each Show for the current Batch.
            _effectListItemPool.ReleaseAll();
            _effectsScrollview.ResetPosition();
            _effectsScrollviewLarge.ResetPosition();
            var triggeredEffects = Batch.triggeredEffectIds.Select(x => MetaEffectManager.Instance.Get(x)).ToList();
            // Ascending by sortOrderZeroIsFirst, so effects with 0 come first.
            triggeredEffects.Sort((x, y) => x.sortOrderZeroIsFirst.CompareTo(y.sortOrderZeroIsFirst));
            // Batches that can be sold or are at market use the regular effects table. All others
            // use the large table.
            var isSaleType = Batch.CanBeSold() || Batch.state == EBatchState.AtMarket;
            foreach (var tEffect in triggeredEffects) {
                var newEi = _effectListItemPool.GetItem();
                if (isSaleType) {
                    newEi.Init(_effectsTable.transform, _effectsTable);
                    newEi.ParentTo(_effectsTable.transform, _effectsTable);
                    newEi.Scrollview = _effectsScrollview;
                }
                else {
                    newEi.Init(_effectsTableLarge.transform, _effectsTableLarge);
                    newEi.ParentTo(_effectsTableLarge.transform, _effectsTableLarge);
                    newEi.Scrollview = _effectsScrollviewLarge;
                }
                newEi.Populate(tEffect);
                newEi.Update();
            }
            VCTouchController.Instance.enabled = true;
            // These handlers are added on every Show. Hide clears both lists, so they do not pile
            // up across viewings.
            VCTouchController.Instance.OnLeftSwipe += () => ChangePage(-1);
            VCTouchController.Instance.OnRightSwipe += () => ChangePage(1);
            // Shows the swiping tip when a different batch appears within 3 seconds of the last
            // Hide while BatchesMenu is visible. Example: hidden at 10.0, next batch shown at
            // 11.5; 1.5 < 3, so the tip is shown.
            if (Batch.id != _lastPopulatedBatchId) {
                if (MenuBaseSingleton<BatchesMenu>.Instance.Visible && Time.timeSinceLevelLoad - _timeAtLastHide < 3) {
                    MetaTipManager.Instance.ShowTip("swipingBatches");
                }
            }
        }

        /// <summary>
        /// A direction of -1 comes from a left swipe and 1 from a right swipe. BatchesMenu picks
        /// the neighbouring batch relative to the current Batch.
        /// </summary>
        public void ChangePage(int direction) {
            _doNotChangeTabOnNextShow = true;
            MenuBaseSingleton<BatchesMenu>.Instance.ShowNextOrPrevBatchDetails(Batch, direction);
        }

        public override void Hide(EAnimationStyle style) {
            // Recorded before the base Hide, so the next Show can tell whether the batch changed.
            _lastPopulatedBatchId = Batch.id;
            MenuBaseSingleton<BatchesMenu>.Instance.ElementsVisible = true;
            base.Hide(style);
            FizMain.Instance.onUpdate -= Update;
            // Removes every swipe handler, including the ones added in Show.
            VCTouchController.Instance.OnLeftSwipe.Clear();
            VCTouchController.Instance.OnRightSwipe.Clear();
            if (TutorialManager.Instance.SessionTutorialStep == ETutorialStep.ClickBatchDetailX) {
                TutorialManager.Instance.Advance();
            }
            // Resets the per-viewing state: the tip flag, the time used for the swipe tip, the
            // feedback timer and the feedback scroll position.
            _triedToShowPoorSalesTipThisViewing = false;
            _timeAtLastHide = Time.timeSinceLevelLoad;
            _accumulatedTime = 0;
            _feedbackDragPanel.ResetPosition();
        }

        /// <summary>
        /// Selects exactly one employee item and shows its worker's stats. Cleaning shows patience,
        /// mashing/boiling shows intelligence and dexterity, fermenting shows intelligence and
        /// patience, and packaging shows dexterity. Ingenuity and quality are always shown.
        /// </summary>
        public void EmployeeItemClicked(BatchDetailEmployeeItem item) {
            _cleanerEmployeeItem.Selected = _masherBoilerEmployeeItem.Selected = _fermenterEmployeeItem.Selected = _packagerEmployeeItem.Selected = false;
            item.Selected = true;

            bool showInt = false, showDex = false, showPat = false;
            int totalStatRange = MetaEmployeeManager.StatRange;
            BatchWorker w = null;
            switch (item.JobType) {
                case EBatchState.Cleaning:
                    showPat = true;
                    w = Batch.GetCleaner();
                    break;
                case EBatchState.MashingBoiling:
                    showInt = true;
                    showDex = true;
                    w = Batch.GetMasherBoiler();
                    break;
                case EBatchState.Fermenting:
                    showInt = true;
                    showPat = true;
                    w = Batch.GetFermenter();
                    break;
                case EBatchState.Packaging:
                    showDex = true;
                    w = Batch.GetPackager();
                    break;
            }
            // Bars are normalised by StatRange. Example: dexterity 30 with a StatRange of 100
            // gives a bar value of 0.3.
            _statBarDexterity.Value = (float)w.attributes.dexterity / totalStatRange;
            _statLabelDexterity.text = w.attributes.dexterity.ToString();
            _statBarIntelligence.Value = (float)w.attributes.intelligence / totalStatRange;
            _statLabelIntelligence.text = w.attributes.intelligence.ToString();
            _statBarPatience.Value = (float)w.attributes.patience / totalStatRange;
            _statLabelPatience.text = w.attributes.patience.ToString();
            NGUITools.SetActive(_statBarDexterity.Go, showDex);
            NGUITools.SetActive(_statBarIntelligence.Go, showInt);
            NGUITools.SetActive(_statBarPatience.Go, showPat);
            _statBarCraft.Value = (float)w.attributes.ingenuity / totalStatRange;
            _statLabelCraft.text = w.attributes.ingenuity.ToString();
            // A worker quality of zero skips the division and shows an empty bar. Otherwise the
            // bar is the worker's quality relative to the batch quality.
            if (Mathf.Approximately(w.quality, 0)) {
                _statBarQuality.Value = 0;
            }
            else {
                _statBarQuality.Value = w.quality / Batch.quality;
            }
            _statLabelQuality.text = w.quality.ToString("F0");
            // Repositions the table so that hidden stat bars leave no gaps.
            _statsTable.Reposition();
        }

        /// <summary>
        /// Sets Batch and fills the title, craft labels and the four employee items. The cleaner is
        /// selected by default, then Update is run once so the texts are current before Show.
        /// </summary>
        public void Populate(MetaBeerBatch batch) {
            Batch = batch;
            _titleLabel.text = string.Format("{0}    {1}  ({2})", batch.Name, batch.GetRecipe().Name, batch.GetRecipe().GetStyle().Name);
            _craftYieldLabel.text = string.Format("[C24704]{0}[-] Yield", batch.craftYield);
            _craftSpeedLabel.text = string.Format("[C24704]{0}[-] Speed", batch.craftSpeed);
            _craftQualityLabel.text = string.Format("[C24704]{0}[-] Quality", batch.craftQuality);
            _cleanerEmployeeItem.PopulateEmployee(batch.GetCleaner().metaEmployeeId);
            _masherBoilerEmployeeItem.PopulateEmployee(batch.GetMasherBoiler().metaEmployeeId);
            _fermenterEmployeeItem.PopulateEmployee(batch.GetFermenter().metaEmployeeId);
            _packagerEmployeeItem.PopulateEmployee(batch.GetPackager().metaEmployeeId);
            EmployeeItemClicked(_cleanerEmployeeItem);
            Update();
        }

        /// <summary>
        /// Registered only while the feedback tab is current. It rebuilds the gossip list roughly
        /// once per second, and only while the batch is at market.
        /// </summary>
        public void PeriodicallyRefreshList() {
            if (Batch.state != EBatchState.AtMarket) return;
            _accumulatedTime += Time.deltaTime;
            // The timer resets to 0 after each rebuild. At 60 frames per second, a rebuild
            // therefore happens about every 61 frames.
            if (_accumulatedTime > 1) {
                PopulateFeedbackList();
                _accumulatedTime = 0;
            }
        }

        /// <summary>
        /// Runs every frame while shown. It decides whether the recycle and market buttons are
        /// visible and rewrites the details text for the brew or sales tab. The feedback tab gets
        /// no text here.
        /// </summary>
        public void Update() {
            // Recycle is offered only outside the feedback tab, for batches awaiting action or in
            // storage, and never for the recipe with id kFizRecipeId.
            if (_currentTab != _feedbackTab.gameObject && (Batch.state == EBatchState.PromptForAction || Batch.state == EBatchState.InStorage) && Batch.metaRecipeId != MetaRecipeManager.kFizRecipeId) {
                _recycleButton.SetVisible(true);
            }
            else {
                _recycleButton.SetVisible(false);
            }
            _marketButtonLabel.text = _marketButtonLabel.text = Batch.state == EBatchState.AtMarket ? "Remove from Market" : "Send to Market";
            if(_currentTab != _feedbackTab.gameObject && (Batch.CanBeSold() || Batch.state == EBatchState.AtMarket) && Batch.metaRecipeId != MetaRecipeManager.kFizRecipeId) {
                _marketButton.SetVisible(true);
            }
            else {
                _marketButton.SetVisible(false);
            }
            if (_currentTab == _leftTab.gameObject) {
                // In the format below, {7} (XP) sits in the fifth line, so the placeholders follow
                // the label order rather than the argument order.
                _detailsLabel.text = "Quality:\nUnits:\nStatus:\nProfit:\nXP:\nBrew Yield:\nBrew Time:\nShelf Life:";
                _detailsContentsLabel.text = string.Format("{0}\n{1:F0}\n{2}\n[ffffff]`[-]{3:F0}\n{7:F0}\n{4:F0} units\n{5:F2} months\n{6:F2} months",
                    Batch.quality,
                    Batch.units,
                    Batch.GetStateAsString(), 
                    Batch.GetProfit(),
                    Batch.unitsYield,
                    Batch.GetBrewTimeMonths(),
                    Batch.shelfLifeMonths,
                    Batch.xp
                );
            }
            else if (_currentTab == _rightTab.gameObject) {
                _detailsLabel.text = "Quality:\nUnits:\nStatus:\nProfit:\nXP:\nSold By:\nPrice:\nSale Span:\nUnits Sold:\n\nCustomers:\nAffordable:\nChosen:";
                MetaMarketplace originalMarketplace = Batch.GetOriginalMarketplace();
                // A batch that never had a marketplace shows N/A for every sale field.
                if (originalMarketplace == null) {
                    _detailsContentsLabel.text = string.Format("{0}\n{1}\n{2}\n[ffffff]`[-]{3:F0}\n{4:F0}\nN/A\nN/A\nN/A\nN/A\n\nN/A\nN/A\nN/A",
                                        Batch.quality,
                                        Batch.units,
                                        Batch.GetStateAsString(),
                                        Batch.GetProfit(),
                                        Batch.xp
                            );
                }
                else {
                    float couldBeAffordedPercentage = 0;
                    if (Batch.GetNumCustomersShopped() > 0) {
                        // Example: 40 customers shopped and 10 could not afford the batch, giving
                        // (1 - 10/40) * 100 = 75. With no shoppers, the value stays 0.
                        couldBeAffordedPercentage = (1 - Batch.numTimesCouldNotBeAffordedByCustomer / (float)Batch.GetNumCustomersShopped()) * 100;
                    }
                    // Names longer than 20 characters are cut to 18 characters plus "...", which
                    // gives 21 characters.
                    string shownMarketplaceName = originalMarketplace.Name.Length > 20 ? string.Format("{0}...", originalMarketplace.Name.Substring(0, 18)) : originalMarketplace.Name;
                    _detailsContentsLabel.text = string.Format("{0}\n{1}\n{2}\n[ffffff]`[-]{3:F0}\n{15:F0}\n{4}\n[ffffff]`[-]{5}\n{6:F2} months ({16:F0}%)\n{7} / {1} ({17:F0}%)\n\n{8}\n{9} / {10} ({11:F0}%)\n{12} / {13} ({14:F0}%)",
                                        Batch.quality,
                                        Batch.units,
                                        Batch.GetStateAsString(),
                                        Batch.GetProfit(),
                                        shownMarketplaceName,
                                        Batch.salePrice,
                                        Batch.GetSaleTimeMonths(),
                                        Batch.GetUnitsSold(),
                                        Batch.GetNumCustomersShopped(),
                                        Batch.GetNumCustomersShopped() - Batch.numTimesCouldNotBeAffordedByCustomer,
                                        Batch.GetNumCustomersShopped(),
                                        couldBeAffordedPercentage, 
                                        Batch.numTimesChosenByCustomer,
                                        Batch.numTimesChosenByCustomer + Batch.numTimesLostToCompetitor,
                                        Batch.GetWinVsCompetition(),
                                        Batch.xp,
                                        Batch.GetSaleTimeMonths() / Batch.shelfLifeMonths * 100f,
                                        Batch.GetUnitsSold() / Batch.units * 100f
                        );
                }
                // Offers the poor-sales tip only for a sold-out batch at a loss, at most once per
                // viewing, and only within 2 months of the sale ending.
                if (Batch.state == EBatchState.SoldOut && Batch.GetProfit() < 0 && !_triedToShowPoorSalesTipThisViewing && FizMain.User.GetMonths() - Batch.monthsAtSaleEnd <= 2) {
                    _triedToShowPoorSalesTipThisViewing = true; // Because this gets called every update
                    MetaTipManager.Instance.ShowTip("poorSales");
                }
                _salesLabel.text = string.Format("+ {0}", Batch.salesRevenue + Batch.eventRevenue);
                _recyclingLabel.text = string.Format("+ {0:F0}", Batch.recyclingRevenue);
                _comissionLabel.text = string.Format("- {0:F0}", Batch.comissionCost);
                _stockFeeLabel.text = string.Format("- {0}", Batch.stockFeeCost);
                // Supply and labour costs are scaled by units relative to unitsYield. A yield of
                // zero shows 0 instead of dividing.
                if (Batch.unitsYield > 0) {
                    _supplyCostLabel.text = string.Format("- {0:F0}", Batch.supplyCost * (Batch.units / Batch.unitsYield));
                    _laborCostLabel.text = string.Format("- {0:F0}", Batch.laborCost * (Batch.units / Batch.unitsYield));
                }
                else {
                    _supplyCostLabel.text = "- 0";
                    _laborCostLabel.text = "- 0";
                }
                _profitLabel.text = string.Format("[ffffff]`[-] {0:F0}", Batch.GetProfit());
                // Profit of zero counts as positive.
                _profitLabel.color = Batch.GetProfit() >= 0 ? _positiveColor : _negativeColor;
            }
        }

        /// <summary>
        /// Clearing _currentTab makes TabClicked run fully for the same tab instead of returning
        /// early.
        /// </summary>
        public void RefreshCurrentTab() {
            var previousTab = _currentTab;
            _currentTab = null;
            TabClicked(previousTab);
        }

        /// <summary>
        /// Switches the active panel, tints the selected tab white and the others grey, and manages
        /// the feedback refresh subscription. The final assignment to _currentTab is what later
        /// calls compare against.
        /// </summary>
        private void TabClicked(GameObject g) {
            if (_currentTab == g) return;
            Audio.Instance.PlaySfx("page_turn_short", .8f, 0.1f, false);
            // Each panel gets both SetActive and SetVisible, keyed to the same tab.
            NGUITools.SetActive(_brewInfo, g == _leftTab.gameObject);
            NGUITools.SetActive(_saleInfo, g == _rightTab.gameObject);
            NGUITools.SetActive(_feedback, g == _feedbackTab.gameObject);
            _brewInfo.SetVisible(g == _leftTab.gameObject);
            _saleInfo.SetVisible(g == _rightTab.gameObject);
            _feedback.SetVisible(g == _feedbackTab.gameObject);
            _leftTab.color = NGUITools.ParseColor("b9b9b9");
            _rightTab.color = NGUITools.ParseColor("b9b9b9");
            _feedbackTab.color = NGUITools.ParseColor("b9b9b9");
            // Always unsubscribed first, so at most one subscription exists, and only while the
            // feedback tab is current.
            FizMain.Instance.onUpdate -= PeriodicallyRefreshList;

            if (g == _leftTab.gameObject) {
                _leftTab.color = Color.white;
                _effectListItemPool.ForEach(x => x.Update());
                // Reapplies whichever employee was selected, so the stat bars reflect the current
                // Batch. If none of the first three is selected, the packager is used.
                if (_cleanerEmployeeItem.Selected) {
                    EmployeeItemClicked(_cleanerEmployeeItem);
                }
                else if (_masherBoilerEmployeeItem.Selected) {
                    EmployeeItemClicked(_masherBoilerEmployeeItem);
                }
                else if (_fermenterEmployeeItem.Selected) {
                    EmployeeItemClicked(_fermenterEmployeeItem);
                }
                else {
                    EmployeeItemClicked(_packagerEmployeeItem);
                }
            }
            else if (g == _rightTab.gameObject) _rightTab.color = Color.white;
            else {
                MetaTipManager.Instance.ShowTip("feedback");
                PopulateFeedbackList();
                _feedbackTab.color = Color.white;
                // The feedback tab has no details text, so both columns are blanked. Update does
                // not refill them while this tab is current.
                _detailsLabel.text = _detailsContentsLabel.text = string.Empty;
                FizMain.Instance.onUpdate += PeriodicallyRefreshList;
            }
            // Tab labels copy the colour of their tab sprite.
            _leftTabLabel.color = _leftTab.color;
            _rightTabLabel.color = _rightTab.color;
            _feedbackTabLabel.color = _feedbackTab.color;
            _currentTab = g;
        }

        /// <summary>
        /// Does nothing while the modal is hidden. With no gossip, it shows the empty label instead
        /// of the grid.
        /// </summary>
        private void PopulateFeedbackList() {
            if (!Visible) return;
            if (Batch.gossipCountsByGossipId == null || !Batch.gossipCountsByGossipId.Any()) {
                NGUITools.SetActive(_feedbackGrid.gameObject, false);
                _noGossipLabel.gameObject.active = true;
                return;
            }

            _feedbackGrid.gameObject.active = true;
            _noGossipLabel.gameObject.active = false;

            // The grid is rebuilt only when the batch manager reports new gossip for this batch.
            // The flag is cleared again at the end of the rebuild.
            if (!MetaBeerBatchManager.Instance.HasGossipBeenUpdated(Batch.id)) {
                return;
            }
            _itemPool.ReleaseAll();
            int numMarkupAndExaggerationReports = 0;
            foreach (var countPair in Batch.gossipCountsByGossipId) {
                var item = _itemPool.GetItem();
                item.Init(_feedbackGrid.transform);
                item.Populate(countPair.Value, countPair.Key, Batch);
                if (countPair.Key == 11 || countPair.Key == 12) {
                    numMarkupAndExaggerationReports += countPair.Value; // If this number is high, bring up the aboutMarkup tip.
                }
                // The names are zero-padded to 6 digits so the grid's name order puts higher
                // counts first. Example: count 7 gives "099993", which comes before count 2's
                // "099998".
                item.go.name = string.Format("{0:D6}", 100000 - countPair.Value);  //sort high counts first.
            }

            // Shows the aboutMarkup tip when the combined count for gossip ids 11 and 12 is
            // greater than 3.
            if (numMarkupAndExaggerationReports > 3) {
                MetaTipManager.Instance.ShowTip("aboutMarkup");
            }
            _feedbackGrid.Reposition();
            // The collider is added after a delay, once the grid has been laid out, and moved to z
            // -1.
            Utils.CallLater(() => {
                                var collider = NGUITools.AddWidgetCollider(_feedbackGrid.gameObject); //For some reason the first update doesn't update widgetcontainers.
                                collider.center = new Vector3(collider.center.x, collider.center.y, -1);
                            });
            MetaBeerBatchManager.Instance.MarkGossipUpdated(Batch.id, false);
        }
    }
}
