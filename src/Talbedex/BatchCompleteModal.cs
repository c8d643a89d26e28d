/*
 * Shows the result of a finished beer batch as a modal. Init builds the prefab once, caches its
 * labels, adds fade-in color tweens, wires the button clicks and leaves it hidden. Populate must
 * run before Show: it fills the labels and lays out pooled employee buttons for the batch. Show
 * plays sounds and animations and may advance the tutorial, while Hide restores the pause
 * indicator and re-enables alerts and banners. The market and storage buttons hide the modal and
 * open the matching menu, handing the stored Batch on to the sale terms.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using MetaFiz;

namespace Talbedex
{
    public class BatchCompleteModal : ModalBase
    {
        public const string kAnimationName = "BatchCompleteFloat";

        /// <summary>
        /// Buttons are reused across Populate calls; ReleaseAll returns the previous batch's
        /// buttons before new ones are taken.
        /// </summary>
        private InstancePool<BatchCompleteEmployeeButton> _employeeButtons = new InstancePool<BatchCompleteEmployeeButton>();
        private UILabel _titleLabel, _xpLabel, _qualityLabel, _yieldLabel, _batchNameLabel, _newRecordLabel;
        private TweenColor _batchNameTween, _qualityTween, _xpTween;
        private Transform _employeeTable;
        private GameObject _marketButton, _storageButton;
        /// <summary>
        /// Scratch list for sorting workers, so batch.workers itself is never reordered.
        /// </summary>
        private List<BatchWorker> _workersList = new List<BatchWorker>();

        //
        // Init
        //

        public BatchCompleteModal()
        {
        }

        public static BatchCompleteModal Instance
        {
            get
            {
                return Singleton<BatchCompleteModal>.Instance;
            }
        }

        public MetaBeerBatch Batch
        {
            get;
            private set;
        }

        public GameObject ModalPrefabGo
        {
            get;
            private set;
        }

        public override GameObject PrefabGo
        {
            get
            {
                return ModalPrefabGo;
            }
        }

        public override void Init()
        {
            ModalPrefabGo = Utils.InstantiateGameObject("Prefabs/Modals/BatchCompleteModal");

            _titleLabel = ModalPrefabGo.transform.Find("TitleLabel").GetComponent<UILabel>();
            _xpLabel = ModalPrefabGo.transform.Find("XPLabel").GetComponent<UILabel>();
            _qualityLabel = ModalPrefabGo.transform.Find("QualityLabel").GetComponent<UILabel>();
            _yieldLabel = ModalPrefabGo.transform.Find("YieldLabel").GetComponent<UILabel>();
            _batchNameLabel = ModalPrefabGo.transform.Find("BatchNameLabel").GetComponent<UILabel>();
            _newRecordLabel = ModalPrefabGo.transform.Find("NewRecordLabel").GetComponent<UILabel>();
            _employeeTable = ModalPrefabGo.transform.Find("EmployeeTable");

            _batchNameTween = _batchNameLabel.gameObject.AddComponent<TweenColor>();
            _qualityTween = _qualityLabel.gameObject.AddComponent<TweenColor>();
            _xpTween = _xpLabel.gameObject.AddComponent<TweenColor>();
            // Each tween fades its label from transparent to white when Show plays it.
            _batchNameTween.from = _qualityTween.from = _xpTween.from = Color.clear;
            _batchNameTween.to = _qualityTween.to = _xpTween.to = Color.white;

            _marketButton = ModalPrefabGo.transform.Find("MarketButton").gameObject;
            _storageButton = ModalPrefabGo.transform.Find("StorageButton").gameObject;
            _x = ModalPrefabGo.transform.Find("X").gameObject;
            UIEventListener.Get(_marketButton).onClick += MarketButtonClicked;
            UIEventListener.Get(_storageButton).onClick += StorageButtonClicked;
            UIEventListener.Get(_x).onClick += XClicked;

            DisableGameClockOnShow = true;
            // The prefab is kept on hide because the cached child references from Init are looked
            // up only once.
            DestroyOnHide = false;

            // Stays inactive until Show is called.
            NGUITools.SetActive(PrefabGo, false);
        }

        //
        // Methods
        //

        public void Populate(MetaBeerBatch batch)
        {
            Batch = batch;

            _titleLabel.text = string.Format("Batch {0} Complete!", batch.Name);
            _batchNameLabel.text = batch.GetRecipe().Name;
            _qualityLabel.text = string.Format("Quality: {0}", batch.quality);
            _xpLabel.text = string.Format("XP: {0}", batch.xp);

            // Singular or plural follows the rounded value, matching the F0 display: 1.2 units
            // rounds to 1 and reads "Yield: 1 Unit".
            if (Mathf.RoundToInt(batch.unitsYield) == 1)
                _yieldLabel.text = string.Format("Yield: {0:F0} Unit", batch.unitsYield);
            else
                _yieldLabel.text = string.Format("Yield: {0:F0} Units", batch.unitsYield);

            // The record label is shown only when the manager's highest-quality batch has this
            // batch's id.
            if (MetaBeerBatchManager.Instance.HighestQualityBatch.id == batch.id)
                _newRecordLabel.text = "New Record!";
            else
                _newRecordLabel.text = string.Empty;

            _employeeButtons.ReleaseAll();
            // Clears the shared soundPlayed flag before the new set of employee items is built.
            BatchCompleteEmployeeItem.soundPlayed = false;

            float i = 0;
            _workersList.Clear();
            _workersList.AddRange(batch.workers);
            // A worker whose employee lookup returns null sorts ahead of the other worker.
            // Otherwise workers go in descending employee id, so ids 3 and 7 give 7 then 3.
            _workersList.Sort((x, y) =>
            {
                var xMetaEmployee = MetaEmployeeManager.Instance.Get(x.metaEmployeeId);
                var yMetaEmployee = MetaEmployeeManager.Instance.Get(y.metaEmployeeId);

                if (xMetaEmployee == null)
                    return -1;
                else if (yMetaEmployee == null)
                    return 1;
                else
                    return yMetaEmployee.id.CompareTo(xMetaEmployee.id);
            });

            foreach (var worker in _workersList)
            {
                var btn = _employeeButtons.GetItem();
                btn.Init(_employeeTable);
                btn.Populate(worker.metaEmployeeId, batch.GetXpForCharacter(worker.metaEmployeeId), 0);
                // Buttons sit 228 apart starting at 114, so the first three land at x = 114, 342
                // and 570.
                btn.PrefabGo.transform.SetLocalPositionX(114 + i++ * 228);
            }
        }

        /// <summary>
        /// Only buttons currently taken from the pool (not Available) are updated.
        /// </summary>
        public void UpdateEmployees()
        {
            _employeeButtons.ForEach(x =>
            {
                if (!x.Available)
                    x.Update();
            });
        }

        //
        // Modal Behavior
        //

        public override void Show(EAnimationStyle style)
        {
            base.Show(style);

            Audio.Instance.PlaySfx("notification_3");
            // The second sound follows the notification after half a second.
            Utils.CallLater(() => Audio.Instance.PlaySfx("cap_pop_off"), 0.5f);

            ActiveAnimation.Play(_titleLabel.animation, kAnimationName, AnimationOrTween.Direction.Forward,
                AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);

            _batchNameTween.Play(true);
            _qualityTween.Play(true);
            _xpTween.Play(true);

            // The tutorial advances here only while it is waiting for brewing to finish.
            if (TutorialManager.Instance.SessionTutorialStep == ETutorialStep.WaitForBrewingToFinish)
                TutorialManager.Instance.Advance();

            PauseIndicator.Instance.Visible = false;
        }

        public void HighlightMarketButton()
        {
            Spotlight.Instance.Highlight(_marketButton, true, true);
        }

        public override void Hide(EAnimationStyle style)
        {
            base.Hide(style);

            // The pause indicator comes back only if the game clock is still disabled after the
            // base hide.
            if (!FizMain.Instance.GameClockEnabled)
                PauseIndicator.Instance.Visible = true;

            ChallengeAlert.Instance.Enabled = true;
            NotificationBanner.Instance.Enabled = true;
        }

        //
        // Event Handlers
        //

        private void MarketButtonClicked(GameObject go)
        {
            Hide();

            // Unlike Show, this checks the user's stored tutorial step rather than the session
            // step.
            if (FizMain.User.tutorialStep == ETutorialStep.SendToMarket)
                TutorialManager.Instance.Advance();

            // Batch is handed over before the menu changes, so the sale terms refer to this batch.
            TermsOfSaleMenu.Instance.Batch = Batch;

            // If the marketplace is already open, its batch info is refreshed instead of switching
            // menus.
            if (UIManager.Instance.CurrentMenu == MarketplaceMenu.Instance)
                MarketplaceMenu.Instance.UpdateBatchInfo();
            else
                UIManager.Instance.ChangeMenu(MarketplaceMenu.Instance);
        }

        private void StorageButtonClicked(GameObject go)
        {
            Hide();

            // If storage is already the current menu, it is refreshed in place rather than
            // reopened.
            if (UIManager.Instance.CurrentMenu == StorageMenu.Instance)
                StorageMenu.Instance.Refresh();
            else
                UIManager.Instance.ChangeMenu(StorageMenu.Instance);
        }
    }
}
