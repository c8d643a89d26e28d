/*
 * Client-side extension methods on MetaPlayer for staff, equipment, game time and money. Two staff
 * lists are kept together: FizMain.staff holds the live CharacterBase objects, and p.staffIds
 * holds the saved ids. Hiring rebuilds the id array from the character list, and firing removes
 * the employee from both. AddGameTime is the per-frame clock. It advances time, flags a month
 * change, schedules the item shop, and on each new month pays salaries or, when cash is short,
 * warns the player and then forces a salaried employee out, using Fire, GetVolunteerToHire and
 * Hire. Changes are marked Dirty on the managers and then saved through SaveManager.
 */
using Talbedex;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MetaFiz
{
    public static class MetaPlayerExtensionsClient
    {
        /// <summary>
        /// Sums the ingenuity attribute over every staff id, so an empty staff list gives 0.
        /// </summary>
        public static int GetTeamCraftTotal(this MetaPlayer p)
        {
            int totalCraft = 0;
            foreach (var staff in p.staffIds)
            {
                totalCraft += MetaEmployeeManager.Instance.Get(staff).attributes.ingenuity;
            }
            return totalCraft;
        }

        /// <summary>
        /// Builds a one-line summary from a single pass over every batch in MetaBeerBatchManager.
        /// highestQuality starts at -1, so the first batch with quality 0 or more wins, and on a
        /// tie the earlier batch stays. highestProfit starts at float.MinValue, so the first batch
        /// always takes that slot.
        /// </summary>
        public static string GetGameplayStandingsString(this MetaPlayer p)
        {
            float totalProfit = 0;
            int highestQuality = -1;
            float highestProfit = float.MinValue;

            MetaBeerBatch highestQualityBatch = null;
            MetaBeerBatch highestProfitBatch = null;

            foreach (var batch in MetaBeerBatchManager.Instance.Data)
            {
                totalProfit += batch.GetProfit();

                if (batch.quality > highestQuality)
                {
                    highestQuality = batch.quality;
                    highestQualityBatch = batch;
                }

                if (batch.GetProfit() > highestProfit)
                {
                    highestProfit = batch.GetProfit();
                    highestProfitBatch = batch;
                }
            }
            // With no batches, neither slot is filled, and the shorter format prints None for
            // both.
            if (highestQualityBatch == null)
            {
                return string.Format("Seconds played: {0:F0}, Game time: {1}, Soft cash: {2}, Profit: {3:F0}, HighestQuality: None, HighestProfit: None, QuickMode: {4}",
                    p.timePlayedSeconds, Utils.GetPrettyDateString(p.GetMonths()), p.softCash, totalProfit, OptionsManager.Instance.quickModeEnabled);
            }
            // The quality entry shows the batch name, while the profit entry shows the name of the
            // profitable batch's recipe.
            return string.Format("Seconds played: {0:F0}, Game time: {1}, Soft cash: {2}, Profit: {3:F0}, HighestQuality: {4} ({5}), HighestProfit: {6} ({7:F0}), QuickMode {8}",
                p.timePlayedSeconds, Utils.GetPrettyDateString(p.GetMonths()), p.softCash, totalProfit, highestQualityBatch.Name, highestQualityBatch.quality, highestProfitBatch.GetRecipe().Name, highestProfit, OptionsManager.Instance.quickModeEnabled);
        }

        /// <summary>
        /// Returns the first of the ids -3, -4 and -5 that is not already on staff, checked in that
        /// order. If all three are on staff, it logs an error and falls back to the first visible
        /// hireable employee, which can be null.
        /// </summary>
        public static MetaEmployee GetVolunteerToHire(this MetaPlayer p)
        {
            MetaEmployee volunteerToHire = null;
            if (!p.staffIds.Contains(-3))
            {
                volunteerToHire = MetaEmployeeManager.Instance.Get(-3);
            }
            else if (!p.staffIds.Contains(-4))
            {
                volunteerToHire = MetaEmployeeManager.Instance.Get(-4);
            }
            else if (!p.staffIds.Contains(-5))
            {
                volunteerToHire = MetaEmployeeManager.Instance.Get(-5);
            }
            else
            {
                Log.Error("Cannot find volunteer to hire!");
                volunteerToHire = MetaEmployeeManager.Instance.VisibleData.FirstOrDefault(x => x.hireable);
            }

            return volunteerToHire;
        }

        /// <summary>
        /// Defaults: the hire counts toward numHires and is treated as a normal hire rather than a
        /// replacement.
        /// </summary>
        public static void HireStaffMember(this MetaPlayer p, MetaEmployee me)
        {
            HireStaffMember(p, me, true);
        }

        public static void HireStaffMember(this MetaPlayer p, MetaEmployee me, bool increaseHireCount)
        {
            HireStaffMember(p, me, increaseHireCount, false);
        }

        /// <summary>
        /// Adds an employee to the scene and to the saved staff. replacingQuitEmployee suppresses
        /// analytics and the hire banner so the salary path in AddGameTime can report the swap
        /// itself.
        /// </summary>
        public static void HireStaffMember(this MetaPlayer p, MetaEmployee me, bool increaseHireCount, bool replacingQuitEmployee)
        {
            // If it's a default Employee, create a copy of it, and set the default properties to hireable for next time the user goes to the
            // menu.  If the employee is the player's then treat it normally.
            MetaEmployee hiredMe = me;
            // Only a player-created employee is used directly; any other is copied into a new
            // player item, and the copy is what joins the staff.
            if (me.PlayerCreated == false)
            {
                hiredMe = MetaEmployeeManager.Instance.AddNewPlayerItem();
                hiredMe.CloneFrom(me);
                hiredMe.hireable = false;
            }

            // Applies to the object passed in, so for a non-player-created employee this clears
            // hireable on that original as well as on the copy.
            me.hireable = false;

            // These three fixed ids never count toward numHires, even when the caller asks for
            // counting.
            if (me.id == -3 || me.id == -4 || me.id == -5)
            {
                increaseHireCount = false;
            }

            if (increaseHireCount)
            {
                p.numHires++;
            }

            p.AddStaffMemberAsCharacter(hiredMe);

            // Rebuilding from the character list keeps staffIds in the same order as
            // FizMain.staff. This must come after AddStaffMemberAsCharacter, or the new id would
            // be missing.
            p.staffIds = FizMain.staff.Select(x => x.metaEmployee.id).ToArray();
            MetaPlayerManager.Instance.Dirty = true;
            MetaEmployeeManager.Instance.Dirty = true;

            if (!replacingQuitEmployee)
            {
                // Reports the id and name of the employee passed in, not of the copy.
                Analytics.TrackEvent("Employee", "Hire", string.Format("{0}:{1}", me.ID, me.Name));
            }

            // Don't alert if in that menu, as the modal will display it.
            if (!MenuBaseSingleton<HireMenu>.Instance.ChooseCharacter && !replacingQuitEmployee)
            {
                NotificationBanner.Instance.Show(string.Format("Hired {0}.", me.Name));
            }

            // Challenges see the updated staff list because they are evaluated after the rebuild.
            MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeEmployee>(new object[] { p });
            SaveManager.Instance.SaveWhenAppropriate();
        }

        public static void FireStaffMember(this MetaPlayer p, MetaEmployee me)
        {
            FireStaffMember(p, me, false);
        }

        /// <summary>
        /// Removes the employee from staffIds, from FizMain.staff and from the scene, and resets
        /// its hire state. couldntPaySalary changes the analytics label and suppresses the banner.
        /// </summary>
        public static void FireStaffMember(this MetaPlayer p, MetaEmployee me, bool couldntPaySalary)
        {
            var lst = p.staffIds.ToList();
            // List.Remove drops only the first matching id.
            lst.Remove(me.id);
            p.staffIds = lst.ToArray();

            CharacterBase character = FizMain.staff.FirstOrDefault(x => x.metaEmployee.id == me.id);
            if (character == null)
            {
                Log.Warning("Deleting a staff member who didn't have a CharacterBase");
            }
            else
            {
                // The node is released before the GameObject is destroyed.
                character.controller.ClearOccupiedNode();
                FizMain.staff.Remove(character);
                UnityEngine.Object.Destroy(character.go);
            }

            me.hireable = true;
            me.isQuittingAfterBrew = false;
            // Only a non-default outfit is released back to the outfit manager before the employee
            // returns to its default outfit.
            if (me.outfitId != me.defaultOutfitId)
            {
                MetaOutfitManager.Instance.Get(me.outfitId).inUse = false;
                MetaOutfitManager.Instance.Dirty = true;
                me.outfitId = me.defaultOutfitId;
            }
            me.lastJob = EBatchState.Unknown;
            MetaEmployeeManager.Instance.Dirty = true;

            SaveManager.Instance.SaveWhenAppropriate();

            Analytics.TrackEvent("Employee", couldntPaySalary ? "Could Not Pay - Fire" : "Fire", string.Format("{0}:{1}", me.ID, me.Name));

            if (!couldntPaySalary)
            {
                NotificationBanner.Instance.Show(string.Format("Fired {0}.", me.Name));
            }

            MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeEmployee>(new object[] { p });
        }

        /// <summary>
        /// Equips an item, returning without change if the item is locked or its required equipment
        /// exists and is locked. It replaces the first equipped item of the same type.
        /// </summary>
        public static void UseEquipment(this MetaPlayer p, MetaEquipment equip)
        {
            if (equip.Locked)
            {
                return;
            }
            if (MetaEquipmentManager.Instance.Get(equip.requiredEquipmentId) != null)
            {
                if (MetaEquipmentManager.Instance.Get(equip.requiredEquipmentId).Locked)
                {
                    return;
                }
            }

            var lst = p.equipment.ToList();
            // Ids are mapped to objects so their type can be compared. For example, with equipment
            // [A kettle, B fermenter], equipping C kettle removes A and appends C, giving [B, C].
            var equipList = p.equipment.Select(x => MetaEquipmentManager.Instance.Get(x)).ToList();
            {
                var toRemove = equipList.FirstOrDefault(x => x.type == equip.type);
                if (toRemove != null)
                {
                    lst.Remove(toRemove.id);
                }
            }

            lst.Add(equip.id);
            p.equipment = lst.ToArray();

            MetaPlayerManager.Instance.Dirty = true;
            SaveManager.Instance.SaveWhenAppropriate();

            // With no scene loaded, only the saved data changes; the scene refreshes later if it
            // reads the equipment then.
            if (FizMain.Instance.CurrentScene != null)
            {
                FizMain.Instance.CurrentScene.UpdateEquipment();
            }
        }

        /// <summary>
        /// Needs FizMain.Instance.CurrentScene to be non-null, since its spawn node is read here.
        /// The character starts at that node, heads to an idle spot and is allowed to wander.
        /// </summary>
        public static void AddStaffMemberAsCharacter(this MetaPlayer p, MetaEmployee me)
        {
            CharacterBase staff = new CharacterBase(me);
            FizMain.staff.Add(staff);
            staff.controller.AlignTo(FizMain.Instance.CurrentScene.info.characterSpawnLocationNode.transform);
            staff.controller.MoveToIdleLocation();
            staff.controller.wanderEnabled = true;
        }

        public static int GetMonthsAsInt(this MetaPlayer p)
        {
            // 1-based whole month number. With baseMonth 3, monthInSeconds 60 and 90 seconds
            // elapsed, GetMonths gives 4.5, and this gives floor(4.5) + 1 = 5.
            return Mathf.FloorToInt(p.gameTimeSecondsAtCurrentMonthInSecondsRate / p.monthInSeconds + p.baseMonth) + 1;
        }

        public static float GetMonths(this MetaPlayer p)
        {
            // Months are measured from baseMonth at the current rate, which is why
            // ChangeMonthInSeconds folds elapsed time into baseMonth before changing the rate.
            return p.gameTimeSecondsAtCurrentMonthInSecondsRate / p.monthInSeconds + p.baseMonth;
        }

        /// <summary>
        /// For 4.5 months this gives 4.5 % 12 + 1 = 5.5; for 13.2 months it gives 2.2.
        /// </summary>
        public static float GetCurrentYearMonths(this MetaPlayer p)
        {
            return (p.GetMonths() % 12) + 1;
        }

        /// <summary>
        /// 1-based and fractional: 4.5 months gives 1.375, and 12 months gives 2.
        /// </summary>
        public static float GetYears(this MetaPlayer p)
        {
            return p.GetMonths() / 12 + 1;
        }

        /// <summary>
        /// Not an extension method, and unlike the other helpers the month here is 0-based within
        /// the year. Month 14 gives "Y2 M2", and month 12 gives "Y2 M0".
        /// </summary>
        public static string GetPrettyDateString(int month)
        {
            var year = month / 12 + 1;
            var normalMonth = month % 12;
            return string.Format("Y{0} M{1}", year, normalMonth);
        }

        /// <summary>
        /// Per-frame clock step. Play time always accrues, but while paused nothing else happens.
        /// </summary>
        public static void AddGameTime(this MetaPlayer p, float timeInSeconds, bool paused)
        {
            p.timePlayedSeconds += timeInSeconds;

            if (paused)
            {
                return;
            }

            // The idle timer runs only past the first year, after the new-user tutorial, and while
            // no batch is brewing. Any other frame resets it.
            if (p.GetMonths() > 12
                && TutorialManager.Instance.SessionTutorialStep == ETutorialStep.DoneNewUserTutorial
                && BrewingManager.Instance.currentBatch == null)
            {
                MetaPlayerManager.Instance.SessionIdleTimeSeconds += timeInSeconds;
                // A tip shows after more than 60 unpaused idle seconds, and then the count starts
                // again from zero.
                if (MetaPlayerManager.Instance.SessionIdleTimeSeconds > 60f)
                {
                    MetaTipManager.Instance.ShowTip("pauseWhenIdle");
                    MetaPlayerManager.Instance.SessionIdleTimeSeconds = 0;
                }
            }
            else
            {
                MetaPlayerManager.Instance.SessionIdleTimeSeconds = 0;
            }

            // A month change is detected by comparing the whole month before and after adding
            // time. A step large enough to cross several months is still reported as one change.
            var before = p.GetMonthsAsInt();
            p.gameTimeSecondsAtCurrentMonthInSecondsRate += timeInSeconds;
            FizMain.MonthChangedThisFrame = p.GetMonthsAsInt() != before;
            // The next appearance is scheduled from the current month, so a long gap does not
            // cause several visits in a row. The event message opens the shop only when Populate
            // returns true.
            if (MetaItemShopSetManager.Instance.IsEnabled() && p.GetMonths() > p.nextItemShopAppearanceMonths)
            {
                p.nextItemShopAppearanceMonths = p.GetMonths() + Utils.RandomRange(MetaPlayer.ItemShopLoopTimeMonthsMin, MetaPlayer.ItemShopLoopTimeMonthsMax);
                MetaPlayerManager.Instance.Dirty = true;
                SaveManager.Instance.SaveWhenAppropriate();
                if (ItemShopModal.Instance.Populate())
                {
                    MetaEvent ev = new MetaEvent();
                    ev.Name = "ItemShopAppearance";
                    ev.availableMessages = new string[] { "[em]Your mysterious brewer friend Z has arrived, bringing with her various Recipe Modifiers for you to purchase.[-]" };
                    ev.messageTitle = "Z Appears!";
                    // The delegate runs after the message is dismissed, so the shop opens only
                    // then.
                    EventManager.Instance.ShowMessages(ev, ev.availableMessages, delegate
                    {
                        ItemShopModal.Instance.Show();
                    });
                }
            }

            if (FizMain.MonthChangedThisFrame)
            {
                MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeMisc>(new object[] { p });

                int total = 0;
                // Salaries are summed from the live characters, while the employee chosen below is
                // looked up through staffIds; the two lists match because hiring rebuilds one from
                // the other.
                FizMain.staff.ForEach(x => total += x.metaEmployee.GetCurrentSalary());
                if (total > 0)
                {
                    // No salary is paid in a short month. The first shortfall only warns, and each
                    // later one forces out one salaried employee.
                    if (p.softCash < total)
                    {
                        var mb = new ModalBase();
                        mb.DestroyOnHide = true;
                        mb.DisableGameClockOnShow = true;
                        mb.SetDimensions(700, 460);

                        // noFundsWarningCount is 0 only for the first shortfall, because it is
                        // incremented after every shortfall modal.
                        if (p.noFundsWarningCount == 0)
                        {
                            mb.PrefabGo.name = "NoFundsWarningModal";
                            mb.AddButton("Okay", delegate
                            {
                                mb.Hide();
                            });
                            mb.SetText("Out Of Funds!", string.Format("It's time to pay your employees' salary of [ffffff]`[-]{0}, but you can't afford it!  Since this is the first time it has happened, your employees are willing to go without pay for a month.\n\n" +
                                "[{1}]If it happens again, your salaried employees will quit and you'll have to bring on volunteers in their stead.[-]\n\n" +
                                "Make sure you have enough funds next month!", total, "e79e00"));
                        }
                        else
                        {
                            NotificationBanner.Instance.Enabled = false;
                            int employeeIdToFire = -1;
                            // find the first employee on a salary, and fire that sumbitch
                            foreach (int id in p.staffIds)
                            {
                                if (MetaEmployeeManager.Instance.Get(id).GetCurrentSalary() > 0)
                                {
                                    employeeIdToFire = id;
                                    break;
                                }
                            }

                            var meToFire = MetaEmployeeManager.Instance.Get(employeeIdToFire);

                            // With no salaried employee found, the method returns before the modal
                            // is shown, before the warning count grows and before the final Dirty
                            // mark.
                            if (meToFire == null)
                            {
                                return;
                            }

                            MetaEmployee volunteerToHire = null;
                            // If not brewing, volunteer the employee's position
                            if (BrewingManager.Instance.currentBatch == null)
                            {
                                // Fired and replaced without the normal banners, because the one
                                // message below covers both.
                                FireStaffMember(p, meToFire, true);

                                volunteerToHire = p.GetVolunteerToHire();
                                HireStaffMember(p, volunteerToHire, false, true);
                                
                                NotificationBanner.Instance.Show(string.Format("{0} quit and {1} took {2} place.", meToFire.Name, volunteerToHire.Name, meToFire.GetPossessivePronoun()));

                                // Any queued batch is dropped once the staff changes.
                                if (FizMain.User.queuedBatch != null)
                                {
                                    NotificationBanner.Instance.Show(string.Format("Queued Batch of {0} canceled.", FizMain.User.queuedBatch.GetRecipe().Name));
                                    FizMain.User.queuedBatch = null;
                                }

                                mb.SetText("Out Of Funds!", string.Format("It's time to pay your employees' salary of [ffffff]`[-]{0}, but you can't afford it!\n\n" +
                                "{1} isn't happy about it and has decided to quit!\n\n" +
                                "{2} will work in {3} place for free in the mean time.  Once you can afford it, you can hire {4} back from the [{5}]Hire Staff[-] menu if you want.", 
                                total, meToFire.Name, volunteerToHire.Name, meToFire.GetPossessivePronoun(), meToFire.GetFirstName(), "e79e00"));

                                if (UIManager.Instance.CurrentMenu == MenuBaseSingleton<BrewMenu>.Instance)
                                {
                                    UIManager.Instance.ChangeMenu(MenuBaseSingleton<NoMenu>.Instance);
                                }
                            }
                            else
                            {
                                // While a batch is brewing, the employee is only flagged to leave
                                // and nobody is fired yet.
                                meToFire.isQuittingAfterBrew = true;
                                mb.SetText("Out Of Funds!", string.Format("It's time to pay your employees' salary of [ffffff]`[-]{0}, but you can't afford it!\n\n" +
                                    "{1} isn't happy about it and has decided to quit as soon as this batch is done!\n\n" +
                                    "A volunteer will work in {2} place for free, and once you can afford it, you can hire {3} back from the [{4}]Hire Staff[-] menu if you want.",
                                    total, meToFire.Name, meToFire.GetPossessivePronoun(), meToFire.GetFirstName(), "e79e00"));
                            }
                            MetaEmployeeManager.Instance.Dirty = true;

                            mb.PrefabGo.name = "NoFundsFiringModal";
                            mb.AddButton("Okay", delegate
                            {
                                mb.Hide();
                                NotificationBanner.Instance.Enabled = true;
                            });
                        }

                        mb.Show();
                        mb.HideX();

                        p.noFundsWarningCount++;
                        MetaPlayerManager.Instance.Dirty = true;
                        SaveManager.Instance.SaveWhenAppropriate();
                    }
                    else
                    {
                        // Paying with skipLowFundsWarning set keeps salary payments from opening
                        // the low-funds modal.
                        p.AddCoins(-1 * total, true);
                    }
                }
            }

            MetaPlayerManager.Instance.Dirty = true;
        }

        /// <summary>
        /// Changes the length of a month without moving the current date. With baseMonth 3, 90
        /// seconds elapsed at 60 per month, and a new rate of 30, baseMonth becomes 4.5 and the
        /// elapsed time resets. Fifteen seconds later the date is 5.0. Without rebasing, the same
        /// 90 seconds would be divided by 30 and the date would jump to 6.
        /// </summary>
        public static void ChangeMonthInSeconds(this MetaPlayer p, float newMonthInSeconds)
        {
            p.baseMonth = p.GetMonths();
            p.gameTimeSecondsAtCurrentMonthInSecondsRate = 0;
            p.monthInSeconds = newMonthInSeconds;
            MetaPlayerManager.Instance.Dirty = true;
            SaveManager.Instance.SaveWhenAppropriate();
        }

        public static void AddCoins(this MetaPlayer p, float num)
        {
            p.AddCoins(num, false);
        }

        /// <summary>
        /// Amounts approximately equal to zero are ignored entirely. The low-funds modal is
        /// considered only for spending, when not skipped, and when the remaining cash is at or
        /// below the estimated cost of the lowest-cost recipe.
        /// </summary>
        public static void AddCoins(this MetaPlayer p, float num, bool skipLowFundsWarning)
        {
            if (!Mathf.Approximately(0, num))
            {
                MenuBaseSingleton<TopBarMenu>.Instance.ResetCoinsTweenedPerSecond();
                p.softCash += num;
                MetaPlayerManager.Instance.Dirty = true;
                MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeCurrency>(new object[] { p });

                if (!skipLowFundsWarning && num < 0 && p.softCash <= MetaRecipeManager.Instance.Get(MetaRecipeManager.kLowestCostRecipeId).GetEstimatedCost())
                {
                    MetaPlayerManager.ShowLowFundsModal();
                }
            }
        }
    }
}
