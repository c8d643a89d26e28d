/*
 * Extension methods that drive a MetaEvent's lifecycle on the client and build its display
 * strings. ShouldBeOpen combines the calendar window with the win, entry and per-year entry caps.
 * ChangeState then routes to Open, which rolls chanceToOpen once until the next Close, or to
 * Close, which clears that flag and may hide the event for good. Enter checks a batch, charges the
 * fee, splits off surplus units and judges the batch by the event's judging type. It then pays
 * rewards or shows messages and appends an EventEntry that AnnualEntriesMaxed later counts, with
 * changes persisted through the managers' Dirty flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Talbedex;

namespace MetaFiz
{
	public static class MetaEventExtensionsClient
	{
		public static bool ShouldBeOpen(this MetaEvent e)
		{
			// Check time is right
			if (!e.TimeIsBetweenOpenAndCloseMonths()) { return false; }

			// Check whether I've won enough
			if (e.WinsMaxed()) { return false; }

			// Check whether I've already entered enough
			if (e.EntriesMaxed()) { return false; }

			// Check whether I've already entered enough this year
			if (AnnualEntriesMaxed(e)) { return false; }

			// If we passed all those tests, it's good to open
			return true;
		}

		/// <summary>
		/// A numTimesOpenable of zero or less means openings are unlimited, so this reports false;
		/// otherwise the cap is hit once numTimesOpened reaches it.
		/// </summary>
		public static bool OpensMaxed(this MetaEvent e)
		{
			if (e.numTimesOpenable <= 0) { return false; }
			return e.numTimesOpened >= e.numTimesOpenable;
		}

		/// <summary>
		/// Counts entries submitted since this year's opening month and reports true once they
		/// reach numTimesEnterablePerCycle; a cap of -1 disables the check.
		/// </summary>
		public static bool AnnualEntriesMaxed(this MetaEvent e)
		{
			if (e.numTimesEnterablePerCycle == -1) { return false; }

			// Converts this year's open month into total months. Example: GetYears() = 3.4 and
			// openMonth = 5 give Floor(2.4) = 2, so 2 * 12 + 5 - 1 = 28, and entries with
			// monthsAtSubmission of 28 or more count as this year's.
			float currentOpenThisYear = Mathf.Floor(FizMain.User.GetYears() - 1) * 12f + e.openMonth - 1f;

			int numEntriesFoundThisYear = 0;

			foreach (EventEntry entry in e.entries)
			{
				if (entry.monthsAtSubmission >= currentOpenThisYear) // from this year
				{
					++numEntriesFoundThisYear;
					// Returns as soon as the count reaches the cap, so with a cap of 2 the second
					// matching entry ends the loop.
					if (numEntriesFoundThisYear >= e.numTimesEnterablePerCycle)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Year bounds of -1 are ignored. The start year is compared with the fractional year but
		/// the end year with the floored year, so with GetYears() = 4.7 a range of 3 to 4 still
		/// passes. The month-of-year must then fall between openMonth and closeMonth as decided by
		/// Utils.MonthsIsWithinMonthsRange.
		/// </summary>
		public static bool TimeIsBetweenOpenAndCloseMonths(this MetaEvent e)
		{
			// Check for during a valid enterable year, if the year is set to not be -1
			if (e.validYearBeginInclusive != -1 && e.validYearBeginInclusive > FizMain.User.GetYears()) { return false; }
			if (e.validYearEndInclusive != -1 && e.validYearEndInclusive < Mathf.FloorToInt(FizMain.User.GetYears())) { return false; }

			return Utils.MonthsIsWithinMonthsRange(FizMain.User.GetCurrentYearMonths(), e.openMonth, e.closeMonth);
		}

		public static bool ChangeState(this MetaEvent e, bool open)
		{
			if (open) { return e.Open(); }
			else { return e.Close(); }
		}

		/// <summary>
		/// openAttempted is set whether or not the roll succeeds and is cleared only by Close, so
		/// repeated calls return false until the event has been closed again.
		/// </summary>
		public static bool Open(this MetaEvent e)
		{
			if (e.openAttempted) { return false; }

			if (e.OpensMaxed()) { return false; }
			// Opens when Utils.RandomValue is at most chanceToOpen; a success counts toward
			// OpensMaxed, stores the month in lastEventOpenMonths and marks both managers dirty.
			if (Utils.RandomValue <= e.chanceToOpen)
			{
				e.isOpen = true;
				e.numTimesOpened++;
				MetaEventManager.Instance.Dirty = true;

				if (e.notifyOnOpen)
				{
					EventManager.Instance.ShowMessages(e);
				}

				// The first-open reward is granted only on the first successful open and only when
				// its id resolves to an existing reward.
				if (e.numTimesOpened == 1 && MetaRewardManager.Instance.Get(e.rewardIdToBeGivenOnFirstOpen) != null)
				{
					MetaRewardManager.Instance.GetReward(e.rewardIdToBeGivenOnFirstOpen);
				}

				FizMain.User.lastEventOpenMonths = FizMain.User.GetMonths();
				MetaPlayerManager.Instance.Dirty = true;
			}
			e.openAttempted = true;
			return e.isOpen;
		}

		/// <summary>
		/// Clears openAttempted before anything else so the next window can roll again, even when
		/// the event was not open; only an event that was open returns true.
		/// </summary>
		public static bool Close(this MetaEvent e)
		{
			e.openAttempted = false;
			if (!e.isOpen) { return false; }
			e.isOpen = false;

			// If it's a permanent closing event and I don't have all the wins yet...
			if ((e.validYearEndInclusive == FizMain.User.GetYears() || e.OpensMaxed()) && !e.WinsMaxed())
			{
				// Reached when this is the last valid year or no openings remain while wins are
				// still available; the event is hidden and a banner says it will not return.
				NotificationBanner.Instance.Show(string.Format("Event {0} closed permanently.", e.Name));
				e.Visible = false;
				MetaEventManager.Instance.Dirty = true;
			}
			return true;
		}

		public static void Enter(this MetaEvent e, int batchId)
		{
			MetaEventExtensionsClient.Enter(e, MetaBeerBatchManager.Instance.Get(batchId));
		}

		public static void Enter(this MetaEvent e, MetaBeerBatch batch)
		{
			// This save happens before any check or judging, and before a win in this mode
			// switches SaveEnabled off below.
			if (e.judgingType == EJudgingType.AllGrownUprum)
			{
				SaveManager.Instance.Save();
			}

			if (batch == null)
			{
				Log.Warning(string.Format("Attempting to enter Event {0} {1} with null batch.", e.id, e.Name));
				return;
			}

			// Does the batch have the right quantity?
			if (e.unitsRequired > batch.unitsRemaining)
			{
				Log.Warning(string.Format("Attempting to enter Event {0} {1} with batch {2} that lacks enough units (has {3}, needs {4}).", e.id, e.Name, batch.Name, batch.unitsRemaining, e.unitsRequired));
				return;
			}

			// Do we have enough money?
			if (e.entryFee > 0 && FizMain.User.softCash < e.entryFee)
			{
				InsufficientFundsModal.Instance.Show(string.Format("You don't have enough coins to pay the entry fee for this event!  Please try again once you have more funds."));
				return;
			}

			// Clear the batch from any TOS Menu
			if (TermsOfSaleMenu.Instance.Batch != null && TermsOfSaleMenu.Instance.Batch.id == batch.id)
			{
				TermsOfSaleMenu.Instance.Batch = null;
			}

			// The fee is charged before judging and whatever the outcome.
			FizMain.User.AddCoins(-e.entryFee);

			// Remove the units from batch and enter it
			if (batch.unitsRemaining - e.unitsRequired > 0)
			{
				// Surplus units are split into a new batch that goes back to storage, leaving
				// exactly the required units here. Example: 30 remaining and 12 required split off
				// 18. The int cast truncates a fractional unitsRemaining.
				MetaBeerBatch extraBatch = batch.Split((int)batch.unitsRemaining - e.unitsRequired);
				StorageMenu.Instance.RepopulateSlot(batch, extraBatch);
			}

			batch.unitsRemaining = 0;
			batch.state = EBatchState.EnteredInEvent;
			batch.storageSlot = MetaBeerBatch.kStorageSlotNotInStorage;

			Analytics.TrackEvent("Gameplay", "Event Enter", e.Name);

			// Judge the results.
			bool judgeSaysWin = false;
			if (e.judgingType == EJudgingType.RepeatingDigits)
			{
				// RepeatingDigits wins when two adjacent characters of the quality's string form
				// are equal; the starting 'x' cannot match a digit. Example: 1223 wins on "22",
				// while 1213 loses.
				string s = batch.quality.ToString();
				char prevChar = 'x';
				foreach (char c in s)
				{
					if (c == prevChar)
					{
						judgeSaysWin = true;
						break;
					}
					else { prevChar = c; }
				}
			}
			else if (e.judgingType == EJudgingType.AllGrownUprum)
			{
				// Thresholds use scoreToWinMax: with a max of 100, quality 250 wins with the
				// special ending and 150 wins normally, both switching saving off and completing
				// the career; 100 or less loses.
				if (batch.quality > e.scoreToWinMax * 2)
				{
					judgeSaysWin = true;
					SaveManager.Instance.SaveEnabled = false;
					FizMain.User.careerComplete = true;
					FizMain.User.se = true;
					CreditsScroller.showSpecialEnding = true;
				}
				else if (batch.quality > e.scoreToWinMax)
				{
					judgeSaysWin = true;
					SaveManager.Instance.SaveEnabled = false;
					FizMain.User.careerComplete = true;
				}
				else
				{
					judgeSaysWin = false;
				}
			}
			else
			{
				float sum = 0;
				float judgeScore = 0;

				// 11/26/2017, fix for existing prefabs that have events without judges
				if (e.judgesTasteProfileIds == null || e.judgesTasteProfileIds.Length == 0)
				{
					// An event with no judges is given a single default taste profile id, which
					// stays stored on the event.
					e.judgesTasteProfileIds = new int[] { 39 };
				}

				// Average or Max all judges
				foreach (int judgeId in e.judgesTasteProfileIds)
				{
					// Make a special temporary customer for judging.
					MetaCustomer tempCustomer = new MetaCustomer();
					tempCustomer.tasteProfile = MetaTasteProfileManager.Instance.Get(judgeId);

					// A judge whose profile id does not resolve is logged and skipped, adding
					// nothing to the score.
					if (tempCustomer.tasteProfile == null)
					{
						Talbedex.Log.Error(string.Format("Trying to judge event {0} with null taste profile, profileId {1}", e.Name, judgeId));
						continue;
					}

					bool nothing = false;
					judgeScore = tempCustomer.EvaluateBatch(batch, null, ref nothing, ref nothing);

					if (e.judgingType == EJudgingType.AverageScore)
					{
						sum += judgeScore;
					}
					else if (e.judgingType == EJudgingType.BestScore && judgeScore > sum)
					{
						// BestScore keeps the highest score seen, starting from 0, so negative
						// scores never replace it.
						sum = judgeScore;
					}
				}

				if (e.judgingType == EJudgingType.AverageScore)
				{
					// The average divides by the length of the whole id array.
					sum /= e.judgesTasteProfileIds.Length;
				}

				// Wins when the score, rounded up, reaches a value drawn by Utils.RandomRange
				// between scoreToWinMin and scoreToWinMax. Example: an average of 71.3 becomes 72
				// and wins if the draw is 72 or less. Any other judging type leaves sum at 0.
				judgeSaysWin = Mathf.Ceil(sum) >= Utils.RandomRange(e.scoreToWinMin, e.scoreToWinMax);
			}

			// Evaluate win condition
			if (judgeSaysWin)
			{
				Analytics.TrackEvent("Gameplay", "Event Success", e.Name);

				// In both branches the reward's softCash is recorded as the batch's eventRevenue
				// before the reward is granted; with messages, banners and alerts stay disabled
				// until a callback turns them back on.
				if (e.successMessages.Length == 0)
				{
					NotificationBanner.Instance.Show(string.Format("Event {0} successful.", e.Name));
					batch.eventRevenue = MetaRewardManager.Instance.Get(e.rewardId).softCash;
					MetaRewardManager.Instance.GetReward(e.rewardId);
					Talbedex.Analytics.TrackEvent("Gameplay Standings", string.Format("Event Success: {0}", e.Name), FizMain.User.GetGameplayStandingsString());
				}
				else
				{
					NotificationBanner.Instance.Enabled = false;
					ChallengeAlert.Instance.Enabled = false;

					batch.eventRevenue = MetaRewardManager.Instance.Get(e.rewardId).softCash;
					MetaRewardManager.Instance.GetReward(e.rewardId);
					Talbedex.Analytics.TrackEvent("Gameplay Standings", string.Format("Event Success: {0}", e.Name), FizMain.User.GetGameplayStandingsString());

					if (e.judgingType == EJudgingType.AllGrownUprum && FizMain.User.careerComplete)
					{
						// Completing the career through AllGrownUprum ends on the credits menu and
						// the game-over modal once the messages finish.
						EventManager.Instance.ShowMessages(e, e.successMessages, delegate
						{
							ChallengeAlert.Instance.Enabled = true;
							NotificationBanner.Instance.Enabled = true;
							UIManager.Instance.ChangeMenu(CreditsMenu.Instance);
							GameOverModal.Instance.Show();
						});
					}
					else
					{
						EventManager.Instance.ShowMessages(e, e.successMessages, delegate
						{
							// Alerts come back only when no queued messages remain.
							if (EventManager.Instance.QueueCount == 0)
							{
								ChallengeAlert.Instance.Enabled = true;
								NotificationBanner.Instance.Enabled = true;
							}
						});
					}
				}
			}
			else
			{
				Analytics.TrackEvent("Gameplay", "Event Failure", e.Name);

				if (e.failureMessages.Length == 0)
				{
					NotificationBanner.Instance.Show(string.Format("Event {0} failed.", e.Name));
				}
				else
				{
					NotificationBanner.Instance.Enabled = false;
					ChallengeAlert.Instance.Enabled = false;
					EventManager.Instance.ShowMessages(e, e.failureMessages, delegate
					{
						NotificationBanner.Instance.Enabled = true;
						ChallengeAlert.Instance.Enabled = true;
					});
				}
			}

			// Include a new entry into the meta event for tracking progress.
			List<EventEntry> newEntries = e.entries.ToList();
			// entries is an array, so it is copied into a list, extended and written back;
			// AnnualEntriesMaxed reads monthsAtSubmission from these entries.
			EventEntry newEntry = new EventEntry();
            newEntry.batchId = batch.id;
			newEntry.successful = judgeSaysWin;
			newEntry.monthsAtSubmission = FizMain.User.GetMonths();
			newEntries.Add(newEntry);
			e.entries = newEntries.ToArray();

			// Evaluate challenges to issue celebratory messages.
			if (e.judgingType == EJudgingType.AllGrownUprum && judgeSaysWin)
			{
				// Runs only after a winning AllGrownUprum entry, before the queue, save and menu
				// refresh below.
				MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeMisc>(FizMain.User);
			}

			// Then we gotta adjust the queue and recalibrate things
			BrewingManager.Instance.ProcessBrewQueue();
			MetaEventManager.Instance.Dirty = true;
			MetaBeerBatchManager.Instance.Dirty = true;
			SaveManager.Instance.SaveWhenAppropriate();
			EventManager.Instance.Update();
			EventsMenu.Instance.UpdateListItems();
            if (judgeSaysWin)
            {
                MetaChallengeManager.Instance.EvaluateChallenges<MetaChallengeCompletion>();
            }
		}

		/// <summary>
		/// Maps the fractional part of openMonth to a week label in quarters. Example: 6.3 has
		/// fraction 0.3, giving "M6 W2"; F0 rounds the month rather than flooring it.
		/// </summary>
		public static string GetOpenMonthString(this MetaEvent e)
		{
			string s = string.Empty;
			float decimals = e.openMonth - Mathf.Floor(e.openMonth);
			if (decimals < 0.25f)
			{
				s = "W1";
			}
			else if (decimals < 0.5f)
			{
				s = "W2";
			}
			else if (decimals < 0.75f)
			{
				s = "W3";
			}
			else
			{
				s = "W4";
			}

			// Adds the year only while the event's first valid year is ahead of the current whole
			// year, e.g. "Y5 M6 W2".
			if (e.validYearBeginInclusive != -1 && e.validYearBeginInclusive > Mathf.FloorToInt(FizMain.User.GetYears()))
			{
				return string.Format("Y{0} M{1:F0} {2}", e.validYearBeginInclusive, e.openMonth, s);
			}

			return string.Format("M{0:F0} {1}", e.openMonth, s);
		}

		/// <summary>
		/// Same quarter mapping for closeMonth, but the month number is floored, so 6.8 gives "M6
		/// W4".
		/// </summary>
		public static string GetCloseMonthString(this MetaEvent e)
		{
			string s = string.Empty;
			float decimals = e.closeMonth - Mathf.Floor(e.closeMonth);
			if (decimals < 0.25f)
			{
				s = "W1";
			}
			else if (decimals < 0.5f)
			{
				s = "W2";
			}
			else if (decimals < 0.75f)
			{
				s = "W3";
			}
			else
			{
				s = "W4";
			}

			return string.Format("M{0} {1}", Mathf.FloorToInt(e.closeMonth), s);
		}

		/// <summary>
		/// -1 means unlimited for both the overall and per-year counts; an overall count of 1 reads
		/// "only once" whatever the per-year limit.
		/// </summary>
		public static string GetNumTimesEnterableString(this MetaEvent e)
		{
			if (e.numTimesEnterable == -1)
			{
				if (e.numTimesEnterablePerCycle != -1)
				{
					string plural = e.numTimesEnterablePerCycle == 1 ? "time" : "times";
					return string.Format("unlimited times overall, but only {0} {1} per year", e.numTimesEnterablePerCycle, plural);
				}

				return "unlimited times";
			}
			else if (e.numTimesEnterable == 1)
			{
				return "only once";
			}
			else
			{
				if (e.numTimesEnterablePerCycle != -1)
				{
					string plural = e.numTimesEnterablePerCycle == 1 ? "time" : "times";
					return string.Format("{0} times overall, but only {1} {2} per year", e.numTimesEnterable, e.numTimesEnterablePerCycle, plural);
				}

				return string.Format("{0} times", e.numTimesEnterable);
			}
		}

		public static string GetNumTimesWinnableString(this MetaEvent e)
		{
			if (e.numTimesWinnable == -1)
			{
				return "unlimited times";
			}
			else if (e.numTimesWinnable == 1)
			{
				return "once";
			}
			else
			{
				return string.Format("{0} times", e.numTimesWinnable);
			}
		}
	}
}
