/*
 * Does two jobs. It keeps a queue of message sets and shows them one page at a time in the message
 * modal, and it runs a per-frame pass over the event calendar. ShowMessages queues a set and
 * starts the chain when nothing is showing; each click moves to the next page, and after the last
 * page the set's onDone runs before the next set is taken, which waits while the modal is still
 * visible. Update reveals events once the player's months reach their threshold, opens or closes
 * them as ShouldBeOpen changes, and, when dynamic events are on, schedules one after too long
 * without an opening. Dynamic events take their window, units, score range, style, fee and gold
 * reward from the player's highest-quality batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Talbedex;
using MetaFiz;

public class EventManager
{
	/// <summary>
	/// One queued group of pages from a single issuer, with an optional callback after the last
	/// page.
	/// </summary>
	private class MessageSet
	{
		public RewardableMeta issuer;
		public string[] messages;
		public Action onDone;
	}

	private List<MessageSet> _queue = new List<MessageSet>();
	private MessageSet _current;
	/// <summary>
	/// True from the first queued set until the queue runs dry; it stops a second ShowMessages call
	/// from starting a parallel chain.
	/// </summary>
	private bool _showing;
	private int _messageIndex;

	private EventManager() {}

	public static EventManager Instance { get { return Singleton<EventManager>.Instance; } }

	public int QueueCount { get { return _queue.Count; } }

	#region Messages
	public void ShowMessages(RewardableMeta m)
	{
		// For a MetaEvent that has been opened exactly once, the done callback grants its
		// first-open reward when that reward id exists.
		MetaEvent e = m as MetaEvent;
		ShowMessages(m, (m as IMessageIssuer).availableMessages, () =>
		{
			if (e != null && e.numTimesOpened == 1 && MetaRewardManager.Instance.Get(e.rewardIdToBeGivenOnFirstOpenAfterMessages) != null)
			{
				MetaRewardManager.Instance.GetReward(e.rewardIdToBeGivenOnFirstOpenAfterMessages);
			}
		});
	}

	public void ShowMessages(RewardableMeta m, string[] messages)
	{
		ShowMessages(m, messages, null);
	}

	public void ShowMessages(RewardableMeta m, string[] messages, Action onDone)
	{
		var set = new MessageSet();
		set.issuer = m;
		// Null and empty strings are dropped; a set left with no pages still runs its onDone.
		set.messages = messages.Where(x => !string.IsNullOrEmpty(x)).ToArray();
		set.onDone = onDone;
		_queue.Add(set);

		if (!_showing)
		{
			_showing = true;
			ShowNextMessageSet();
		}
	}

	private void ShowNextMessageSet()
	{
		// wait until the modal has finished hiding the previous set
		if (MessageModal.Instance.Visible)
		{
			// Retries through Utils.CallLater until the modal is no longer visible.
			Utils.CallLater(ShowNextMessageSet);
			return;
		}

		// An empty queue ends the chain, so the next ShowMessages starts a new one.
		if (_queue.Count == 0)
		{
			_showing = false;
			return;
		}

		_current = _queue[0];
		_queue.RemoveAt(0);
		_messageIndex = 0;

		if (_current.messages.Length == 0)
			FinishMessageSet();
		else
			ShowCurrentMessage();
	}

	private void ShowCurrentMessage()
	{
		var issuer = _current.issuer as IMessageIssuer;
		// The title falls back to the issuer's Name when the issuer has no message title of its
		// own.
		string title = issuer != null && !string.IsNullOrEmpty(issuer.messageTitle) ? issuer.messageTitle : _current.issuer.Name;
		// The modal is told which page is last; with three pages, index 2 is last.
		bool last = _messageIndex == _current.messages.Length - 1;
		MessageModal.Instance.Show(title, _current.messages[_messageIndex], last, MessageClicked);
	}

	private void MessageClicked()
	{
		_messageIndex++;
		if (_messageIndex < _current.messages.Length)
		{
			ShowCurrentMessage();
			return;
		}

		// The modal is hidden before onDone and the next set run, and ShowNextMessageSet then
		// waits until the modal is no longer visible.
		MessageModal.Instance.Hide();
		FinishMessageSet();
	}

	private void FinishMessageSet()
	{
		MessageSet finished = _current;
		// _current is cleared before onDone runs, so the callback can queue more sets safely.
		_current = null;

		if (finished.onDone != null)
			finished.onDone();

		ShowNextMessageSet();
	}
	#endregion

	#region Events calendar
	/// <summary>
	/// Does nothing while there is no player.
	/// </summary>
	public void Update()
	{
		MetaPlayer user = FizMain.User;
		if (user == null)
			return;

		float months = user.GetMonths();
		bool newEventsVisible = false;

		foreach (MetaEvent e in MetaEventManager.Instance.Data)
		{
			// A negative visibleAtMonths marks an event as already revealed; setting it to -1
			// makes each reveal happen once.
			if (e.visibleAtMonths >= 0 && months >= e.visibleAtMonths)
			{
				e.visibleAtMonths = -1;
				e.Visible = true;
				MetaEventManager.Instance.Dirty = true;
				// Only revealed events marked visibleBeforeOpen bring up the banner.
				newEventsVisible |= e.visibleBeforeOpen;
			}

			if (!e.Visible)
				continue;

			bool open = e.ShouldBeOpen();
			// Events whose ShouldBeOpen already matches openAttempted are skipped, so ChangeState
			// and the dynamic setup run only when that result differs.
			if (open == e.openAttempted)
				continue;

			// Dynamic values are rolled as the event opens, unless dynamic events are off or the
			// event has reached its open limit.
			if (open && e.isDynamicEvent && user.dynamicEventsEnabled && !e.OpensMaxed())
				SetupDynamicEvent(e);

			e.ChangeState(open);
			MetaEventManager.Instance.Dirty = true;
		}

		if (newEventsVisible)
		{
			NotificationBanner.Instance.Show("New Events available!", () => UIManager.Instance.ChangeMenu(EventsMenu.Instance));
		}

		// Example: with the last opening at month 10 and a maximum period of 6, scheduling happens
		// at month 16 or later.
		if (user.dynamicEventsEnabled && months - user.lastEventOpenMonths >= user.maxPeriodBetweenEventsMonths)
		{
			ScheduleDynamicEvent(user);
		}
	}

	// a live dynamic event keeps its values through a data patch; if no reward survived the patch, it gets a fresh one
	public void UpdateDynamicEventAfterPatching(MetaEvent e)
	{
		if (e.dynamicGoldRewardFactor <= 0)
			return;

		// the other managers may still be loading
		Utils.CallLater(() =>
		{
			if (e.GetReward() == null && FizMain.User != null)
				SetDynamicReward(e, GetDynamicBaseCost());
		});
	}

	private void ScheduleDynamicEvent(MetaPlayer user)
	{
		int years = Mathf.FloorToInt(user.GetYears());
		// Candidates are closed dynamic events with a duration, below their win, entry and open
		// limits, and inside their year range, where -1 leaves a bound open.
		List<MetaEvent> candidates = MetaEventManager.Instance.VisibleData
			.Where(x => x.isDynamicEvent && !x.isOpen && x.dynamicOpenDurationMonths > 0 && !x.WinsMaxed() && !x.EntriesMaxed() && !x.OpensMaxed()
				&& (x.validYearBeginInclusive == -1 || x.validYearBeginInclusive <= years) && (x.validYearEndInclusive == -1 || x.validYearEndInclusive >= years))
			.ToList();

		// nothing to open: try again after another period
		user.lastEventOpenMonths = user.GetMonths();
		MetaPlayerManager.Instance.Dirty = true;

		if (candidates.Count == 0)
			return;

		MetaEvent e = candidates[Utils.RandomRange(0, candidates.Count - 1)];
		// Setting the window and clearing openAttempted means that a true ShouldBeOpen on a later
		// Update counts as a change.
		SetWindowFromNow(e);
		e.openAttempted = false;
		MetaEventManager.Instance.Dirty = true;
	}

	/// <summary>
	/// Does nothing when there is no batch, so the event keeps its stored values.
	/// </summary>
	private void SetupDynamicEvent(MetaEvent e)
	{
		MetaBeerBatch best = MetaBeerBatchManager.Instance.HighestQualityBatch;
		if (best == null)
			return;

		if (e.dynamicOpenDurationMonths > 0)
			SetWindowFromNow(e);

		if (e.dynamicUnitsRequiredFactor > 0)
			e.unitsRequired = Mathf.Max(1, Mathf.RoundToInt(best.unitsYield * e.dynamicUnitsRequiredFactor));

		if (e.dynamicQualityRangeMaxFactor > 0)
		{
			float low = best.quality * e.dynamicQualityRangeMinFactor;
			float high = best.quality * e.dynamicQualityRangeMaxFactor;
			// Example: quality 80 with factors 0.9 and 1.1 gives either 72 and 88 as the two
			// bounds, or one rounded random score between them used for both.
			if (e.dynamicUseRangeToSetBothLowAndHigh)
			{
				e.scoreToWinMin = Mathf.Round(low);
				e.scoreToWinMax = Mathf.Round(high);
			}
			else
			{
				e.scoreToWinMin = e.scoreToWinMax = Mathf.Round(Utils.RandomRange(low, high));
			}
		}

		if (e.dynamicRequireRandomStyle)
		{
			// The none style is left out of the random pick.
			List<MetaStyle> styles = MetaStyleManager.Instance.Data.Where(x => x.id != MetaStyleManager.NoneStyleId).ToList();
			if (styles.Count > 0)
				e.styleRequired = styles[Utils.RandomRange(0, styles.Count - 1)].id;
		}

		int baseCost = GetDynamicBaseCost();
		if (e.dynamicEntryFeeFactor > 0)
			e.entryFee = Mathf.RoundToInt(baseCost * e.dynamicEntryFeeFactor);

		if (e.dynamicGoldRewardFactor > 0)
			SetDynamicReward(e, baseCost);

		MetaEventManager.Instance.Dirty = true;
	}

	// months of the year run from 1 to 13 (exclusive); a window past the year's end wraps around
	private void SetWindowFromNow(MetaEvent e)
	{
		// Example: opening in month 11 for 4 months gives a close of 15, which wraps to 3.
		e.openMonth = FizMain.User.GetCurrentYearMonths();
		e.closeMonth = e.openMonth + e.dynamicOpenDurationMonths;
		if (e.closeMonth > 13)
			e.closeMonth -= 12;
	}

	/// <summary>
	/// Returns zero when there is no batch, which makes fee and reward zero as well.
	/// </summary>
	private int GetDynamicBaseCost()
	{
		MetaBeerBatch best = MetaBeerBatchManager.Instance.HighestQualityBatch;
		return best == null ? 0 : best.GetRecipe().GetEstimatedCost();
	}

	/// <summary>
	/// A reward that is not player-created is never edited: a new player item named after the event
	/// takes its place. A player-created reward is reused, and only its gold changes.
	/// </summary>
	private void SetDynamicReward(MetaEvent e, int baseCost)
	{
		MetaReward reward = e.GetReward();
		if (reward == null || !reward.PlayerCreated)
		{
			reward = MetaRewardManager.Instance.AddNewPlayerItem();
			reward.Name = e.Name;
			e.rewardId = reward.id;
		}
		reward.softCash = Mathf.RoundToInt(baseCost * e.dynamicGoldRewardFactor);
		MetaRewardManager.Instance.Dirty = true;
	}
	#endregion
}
