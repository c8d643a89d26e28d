/*
 * Display and limit helpers for events: reward text, entry fee text, caps on wins and entries, and
 * the time of the last entry.
 */
using System;
using UnityEngine;
using System.Linq;

namespace MetaFiz
{
	public static class MetaEventExtensions
	{
        public static string GetRewardDescription(this MetaEvent e)
        {
            if (!string.IsNullOrEmpty(e.overrideRewardDescription))
            {
                return e.overrideRewardDescription;
            }
            if (e.GetReward() != null)
            {
                return e.GetReward().GetDescription();
            }
            return "No Reward";
        }

		public static string GetEntryFeeText(this MetaEvent e)
		{
			if (e.entryFee == 0)
			{
				return "FREE";
			}
			return string.Format("[ffffff]`[-]{0}", e.entryFee);
		}

		public static bool WinsMaxed(this MetaEvent e)
		{
			// A limit of -1 means unlimited; otherwise only successful entries count toward the
			// win cap.
			return e.numTimesWinnable != -1 && e.entries.Count(x => x.successful) >= e.numTimesWinnable;
		}

		public static bool EntriesMaxed(this MetaEvent e)
		{
			// Same -1 rule, counting every entry.
			return e.numTimesEnterable != -1 && e.entries.Length >= e.numTimesEnterable;
		}

		/// <summary>
		/// Returns 0 when there are no entries, otherwise monthsAtSubmission of the last entry in
		/// the array.
		/// </summary>
		public static float GetLastEntryMonths(this MetaEvent e)
		{
			if (e.entries == null || e.entries.Length <= 0)
			{
				return 0f;
			}
			return e.entries[e.entries.Length - 1].monthsAtSubmission;
		}

	}
}
