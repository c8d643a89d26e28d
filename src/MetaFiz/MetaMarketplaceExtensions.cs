/*
 * Extension methods that apply a marketplace's game rules to MetaMarketplace data: opening it,
 * generating its competitor batches, filling in customer attributes from its ranges, and stocking
 * a player's batch for sale. Open marks the marketplace open and calls SpawnCompetitors, which
 * rebuilds the competitor list and moves the next restock time forward. StockBatch runs a chain of
 * checks, showing a modal and returning false at the first that fails, and confirmable warnings
 * call StockBatch again with that warning skipped. Changes are flagged through the manager
 * singletons' Dirty properties and saved through SaveManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talbedex;
using UnityEngine;

namespace MetaFiz {
    public static class MetaMarketplaceExtensions {
        public static float GetBonusCoefficient(this MetaMarketplace m) {
            // A negative override means none. Otherwise the coefficient is the width of the
            // competition score range, so scores from 20 to 80 give 60.
            if (m.bonusCoefficientOverride >= 0.0f) {
                return m.bonusCoefficientOverride;
            }

            return m.competitionScoreMax - m.competitionScoreMin;
        }

        public static string GetCustomersPerMonthString(this MetaMarketplace m) {
            // A null or empty override falls back to the numeric count.
            if (!string.IsNullOrEmpty(m.customersPerMonthStringOverride)) {
                return m.customersPerMonthStringOverride;
            }

            return m.customersPerMonth.ToString();
        }

        public static bool IsSeasonalMarketplace(this MetaMarketplace m) {
            // A marketplace open from month 1 to month 13 counts as year-round. Only top-level
            // marketplaces (parent -1) with any other window count as seasonal.
            if ((m.openMonth == 1.0f) && (m.closeMonth == 13.0f)) {
                return false; //monthly marketplace
            }

            if (m.parentMarketplaceId != -1) {
                return false; //sub marketplace
            }

            return true;
        }

        public static bool IsParentOnly(this MetaMarketplace m) {
            // True when the marketplace names itself as its own parent.
            return (m.parentMarketplaceId == m.id);
        }

        public static IEnumerable<MetaBeerBatch> GetBatchesForSale(this MetaMarketplace m) {
            return MarketplaceManager.Instance.GetBatchesForSale(m.id);
        }

        public static void Open(this MetaMarketplace m) {
            m.isOpen = true; //set this to first!

            m.SpawnCompetitors();

            // Only fixed, non-seasonal marketplaces get their first restock pulled forward by a
            // random 0 to 5 months.
            if (!m.isRotatingMarketplace && !m.IsSeasonalMarketplace()) {
                //randomize the start of competitor supply restocking for the first restock.
                m.nextCompetitorRestockMonths -= Utils.RandomRange(0.0f, 5.0f);
            }

            MetaMarketplaceManager.Instance.Dirty = true;

            if (m.notifyOnOpen) {
                NotificationBanner.Instance.Show(string.Format("Marketplace [{0}]{1}[-] is open!", "e79e00", m.Name), () => {
                    UIManager.Instance.ChangeMenu(MenuBaseSingleton<MarketplaceMenu>.Instance);
                });
            }
        }

        public static void SpawnCompetitors(this MetaMarketplace m) {
            List<MarketplaceCompetitorBatch> competitorBatches = new List<MarketplaceCompetitorBatch>();

            // There are three cases. The kTwelveBellsId marketplace stocks every style but one;
            // marketplaces with weighted competition and a positive maximum draw a random set; all
            // others get none. Each case moves the restock time forward.
            if (m.id == MetaMarketplaceManager.kTwelveBellsId) {
                //spawn all the styles.
                List<MetaStyle> competitorStyles = MetaStyleManager.Instance.Data.Where(x => {
                    if (x.id == MetaStyleManager.NoneStyleId) {
                        return false; //can't be none.
                    }

                    return true;
                }).ToList();

                // The key style is left out of the competitor list and stored on the user, and
                // player and marketplace data are then flagged and saved.
                MetaStyle keyStyle = competitorStyles[Utils.RandomRange(0, competitorStyles.Count - 1)];

                foreach (MetaStyle style in competitorStyles) {
                    if (style.id == keyStyle.id) {
                        continue; //save this one for last.
                    }

                    MarketplaceCompetitorBatch batch = new MarketplaceCompetitorBatch();
                    batch.styleId = style.id;
                    batch.markup = 0.0f;
                    batch.researchMinQuality = 0.0f;
                    batch.researchMaxQuality = 0.0f;
                    batch.researchAvgQuality = 0.0f;
                    batch.qualityRangeMin = m.competitionScoreMin;
                    batch.qualityRangeMax = m.competitionScoreMax;
                    competitorBatches.Add(batch);
                }

                m.nextCompetitorRestockMonths++; //force it to do this each time otherwise it's really hard to get this key item.

                // Set again on every spawn, so the key style can change at each restock.
                FizMain.User.twelveBellsKeyStyleId = keyStyle.id;
                MetaPlayerManager.Instance.Dirty = true;
                MetaMarketplaceManager.Instance.Dirty = true;
                SaveManager.Instance.SaveWhenAppropriate();
            } else if ((m.weightedPossibleCompetitionBatches.Length > 0) && (m.numCompetingBeersMax > 0)) {
                // A drawn count of zero or less leaves the list empty.
                int numCompetitors = Utils.RandomRange(m.numCompetingBeersMin, m.numCompetingBeersMax);

                while (competitorBatches.Count < numCompetitors) {
                    // A null selection stops the loop early, so fewer than numCompetitors batches
                    // may be produced.
                    MetaStyle style = Utils.SelectWeightedItem(m.weightedPossibleCompetitionBatches);

                    if (style == null) {
                        Log.Error("Could not select competitor at " + m.Name);
                        break;
                    }

                    MarketplaceCompetitorBatch batch = new MarketplaceCompetitorBatch();
                    batch.styleId = style.id;
                    batch.markup = Utils.RandomRange(m.competitionMarkupMin, m.competitionMarkupMax);

                    // Quality bounds come from the lower and upper halves of the score range. With
                    // scores from 20 to 80 the midpoint is 50, so qualityRangeMin is drawn from 20
                    // to 50 and qualityRangeMax from 50 to 80.
                    float score = m.competitionScoreMax - m.competitionScoreMin;
                    batch.qualityRangeMin = Utils.RandomRange(m.competitionScoreMin, m.competitionScoreMin + (score * 0.5f));
                    batch.qualityRangeMax = Utils.RandomRange(m.competitionScoreMin + (score * 0.5f), m.competitionScoreMax);

                    batch.researchMinQuality = float.MaxValue;
                    batch.researchMaxQuality = float.MinValue;
                    batch.researchAvgQuality = 0.0f;

                    competitorBatches.Add(batch);
                }

                m.nextCompetitorRestockMonths += FizMain.User.marketplaceRestockIntervalMonths;
            } else {
                m.nextCompetitorRestockMonths += FizMain.User.marketplaceRestockIntervalMonths; //no competitors here, but the next restock is due all the same.
            }

            // The previous competitor list is replaced entirely, even when the new one is empty.
            m.competitiveBatches = competitorBatches.ToArray();

            // Pending research runs against the newly spawned competitors.
            if (m.pendingResearchCustomerNumber > 0) {
                m.DoCompetitionResearch();
            }
        }

        public static void PopulateCustomerData(this MetaMarketplace m, MetaCustomer customer) {
            // Each attribute is drawn independently from the marketplace's own min and max range.
            customer.budget = Utils.RandomRange(m.customerBudgetMin, m.customerBudgetMax);
            customer.thirst = Utils.RandomRange(m.customerThirstMin, m.customerThirstMax);
            customer.priceSensitivity = Utils.RandomRange(m.customerPriceSensitivityMin, m.customerPriceSensitivityMax);
            customer.tasteProfile = Utils.SelectWeightedItem(m.weightedCustomerTasteProfiles);

            // A null weighted selection is logged and replaced with a fixed profile from
            // MetaTasteProfileManager.
            if (customer.tasteProfile == null) {
                Log.Warning("TasteProfile is null for customer at market " + m.Name);
                customer.tasteProfile = MetaTasteProfileManager.Instance.Get(4); //temp salvage attempt.
            }
        }

        public static bool StockBatch(this MetaMarketplace m, MetaBeerBatch batch, int price, int amount, int pid) {
            // Convenience overload that runs every check and passes no callback.
            return StockBatch(m, batch, price, amount, pid, false, false, null);
        }

        public static bool StockBatch(this MetaMarketplace m, MetaBeerBatch batch, int price, int amount, int pid, bool skipMultiBatchWarning, bool skipShelfLifeWarning, Action onStock) {
            // Checks run in this order: forbidden recipe, closed marketplace, stock fee, existing
            // batch here, then shelf life beyond closing. Each failure shows a modal that pauses
            // the game clock and destroys itself when hidden, then returns false.
            if (batch.metaRecipeId == MetaRecipeManager.kFizRecipeId) { //fiz shouldn't be able to be stocked at markets.
                var modal = new ModalBase();
                modal.DisableGameClockOnShow = true;
                modal.DestroyOnHide = true;
                modal.PrefabGo.name = "CannotStockFizWarningModal";
                modal.SetDimensions(600f, 400f);
                modal.AddButton("Okay", (GameObject) => {
                    modal.Hide();
                });
                modal.SetText("Cannot Stock Batch", "You can't sell this Recipe at any Marketplace!  It should be used for an Event.", true);
                modal.Show();
                return false;
            }

            if (!m.isOpen) {
                var modal = new ModalBase();
                modal.DisableGameClockOnShow = true;
                modal.DestroyOnHide = true;
                modal.PrefabGo.name = "CannotStockMarketplaceClosedModal";
                modal.SetDimensions(600f, 400f);
                modal.AddButton("Okay", (GameObject) => {
                    modal.Hide();
                });
                modal.SetText("Cannot Stock Batch", "This Marketplace closed while you were setting up your sale.  You'll have to wait until it reopens.\n\nTip: You can pause the game by tapping the pause symbol in the lower left corner of the screen to prevent time from passing while you set up sales.", true);
                modal.Show();
                return false;
            }

            // Too little cash blocks stocking, except at kEddysBodegaId, where the check passes
            // and the menu is told to show a waived-fee notice afterwards.
            if (FizMain.User.softCash < m.stockFee) {
                if (m.id == MetaMarketplaceManager.kEddysBodegaId) {
                    //no cash required.
                    MenuBaseSingleton<TermsOfSaleMenu>.Instance.showStockFeeWaivedModalAfterStocking = true;
                } else {
                    InsufficientFundsModal.Instance.skipShowingLowFundsModal = true;
                    InsufficientFundsModal.Instance.Show("You don't have enough coins to pay the Stock Fee for this Marketplace!  Please try again once you have more funds.");
                    return false;
                }
            }

            //check to see if we already have a batch in this marketplace.
            if (!skipMultiBatchWarning && MetaBeerBatchManager.Instance.Data.Any(x => ((x.metaMarketplaceId == m.id) && (!x.IsDoneForever())))) {
                //show a modal dialog for now.
                ModalBase modal = new ModalBase();
                modal.DisableGameClockOnShow = true;
                modal.DestroyOnHide = true;
                modal.PrefabGo.name = "StockBatchMultiBatchWarningModal";
                modal.SetDimensions(600f, 400f);
                // Yes retries with only this warning skipped, so the shelf-life check still runs.
                // The first call has already returned false, so callers learn of success through
                // onStock.
                modal.AddButton("Yes", (GameObject) => {
                    m.StockBatch(batch, price, amount, pid, true, skipShelfLifeWarning, onStock); //try again and skip this warning this time.
                    modal.Hide();
                });
                modal.AddButton("Cancel", (GameObject) => {
                    modal.Hide();
                });
                modal.SetText("Multiple Batches for Sale", "You already have at least one batch currently for sale here.  If you stock this batch at the same time, you'll be competing with yourself.\n\nDo you still want to stock the batch now?", true);
                modal.Show();
                return false;
            }

            // Only top-level marketplaces (parent -1) warn when the batch's shelf life is longer
            // than the time left before closing.
            if (!skipShelfLifeWarning && batch.shelfLifeMonths > m.GetMonthsUntilClose() && m.parentMarketplaceId == -1) {
                var modal = new ModalBase();
                modal.DisableGameClockOnShow = true;
                modal.DestroyOnHide = true;
                modal.PrefabGo.name = "StockBatchShelfLifeWarningModal";
                modal.SetDimensions(600f, 400f);
                modal.AddButton("Yes", (GameObject) => {
                    // Passes the current skipMultiBatchWarning through, so a warning that was
                    // already confirmed is not asked again.
                    m.StockBatch(batch, price, amount, pid, skipMultiBatchWarning, true, onStock); //try again and skip this warning this time.
                    modal.Hide();
                });
                modal.AddButton("Cancel", (GameObject) => {
                    modal.Hide();
                });
                modal.SetText("Marketplace Closing Soon", string.Format("Your sale could be cut short, because this marketplace is closing in {0:F1} months, which is earlier than when this batch expires ({1:F1} months).\n\nWhen the marketplace closes, any unsold units will be discarded.\n\nDo you still want to stock the batch now?", m.GetMonthsUntilClose(), batch.shelfLifeMonths), true);
                modal.Show();
                return false;
            }

            // Stocking part of a batch first splits off the surplus: 100 units with amount 60
            // calls Split(40).
            if (amount < batch.units) {
                batch.Split((int)(batch.units - amount));
            }

            // The stock fee is charged to the player identified by pid.
            MetaPlayerManager.Instance.Get(pid).AddCoins(-m.stockFee);
            Audio.Instance.PlaySfx("box", 1.0f, 0.2f);
            batch.state = EBatchState.AtMarket;
            batch.metaMarketplaceId = m.id;
            batch.originalMetaMarketplaceId = m.id;
            batch.salePrice = price;
            batch.stockFeeCost = m.stockFee;
            batch.storageSlot = MetaBeerBatch.kStorageSlotNotInStorage;
            batch.monthsAtSaleStart = FizMain.User.GetMonths();
            // Stock space shrinks by the number of units placed.
            m.stockSizeAvailable -= amount;
            MetaBeerBatchManager.Instance.Dirty = true;
            MetaMarketplaceManager.Instance.Dirty = true;
            SaveManager.Instance.SaveWhenAppropriate();
            // Registered with MarketplaceManager after the save is requested; onStock runs only on
            // this successful path.
            MarketplaceManager.Instance.AddBatchForSale(m.id, batch);

            if (onStock != null) {
                onStock();
            }

            MenuBaseSingleton<TermsOfSaleMenu>.Instance.Batch = null; //important so it doesn't save this item when we save the current batch in progress!
            BrewingManager.Instance.ProcessBrewQueue();
            return true;
        }
    }
}
