/*
 * Extension helpers for employees: display text for hiring fee and pronouns, a field-by-field
 * copy, XP and levelling, salary and outfit lookup. Levelling relies on MetaEmployeeManager's XP
 * table, and salary on its growth formula.
 */
using System;
using UnityEngine;
using Talbedex;

namespace MetaFiz
{
	public static class MetaEmployeeExtensions
	{
		public static string GetHiringFeeString(this MetaEmployee me)
		{
			// Returns an empty string when there is no reward or its softPrice is 0 or less;
			// otherwise the price with the same tag prefix the event entry fee text uses.
			if (me.GetReward() == null || me.GetReward().softPrice <= 0)
			{
				return string.Empty;
			}
			return string.Format("[ffffff]`[-]{0}", me.GetReward().softPrice);
		}

		public static string GetDirectPronoun(this MetaEmployee me)
		{
			// Only the exact strings "he" and "she" get gendered forms; anything else, null
			// included, gives "them".
			if (me.pronoun == "he")
			{
				return "him";
			}
			if (me.pronoun == "she")
			{
				return "her";
			}
			return "them";
		}

		public static string GetPossessivePronoun(this MetaEmployee me)
		{
			if (me.pronoun == "he")
			{
				return "his";
			}
			if (me.pronoun == "she")
			{
				return "her";
			}
			return "their";
		}

        /// <summary>
        /// Copies fields from me into lhs and records me.id as copiedFromId. attributes is a new
        /// EmployeeAttributes filled value by value, so the two employees do not share one object.
        /// pointsToSpend and salaryLevel are not assigned here.
        /// </summary>
        public static void CloneFrom(this MetaEmployee lhs, MetaEmployee me)
        {
            lhs.copiedFromId = me.id;
            lhs.Name = me.Name;
            lhs.pronoun = me.pronoun;
            lhs.Visible = me.Visible;
            lhs.Locked = me.Locked;
            lhs.nonVisibleDescription = me.nonVisibleDescription;
            lhs.isQuittingAfterBrew = me.isQuittingAfterBrew;
            lhs.xp = me.xp;
            lhs.description = me.description;
            lhs.level = me.level;
            lhs.monthlySalaryBase = me.monthlySalaryBase;
            lhs.rewardId = me.rewardId;
            lhs.lastJob = me.lastJob;
            lhs.sortOrderZeroIsFirst = me.sortOrderZeroIsFirst;
            lhs.attributes = new EmployeeAttributes();
            lhs.attributes.dexterity = me.attributes.dexterity;
            lhs.attributes.ingenuity = me.attributes.ingenuity;
            lhs.attributes.intelligence = me.attributes.intelligence;
			lhs.attributes.patience = me.attributes.patience;
            lhs.effectId = me.effectId;
            lhs.defaultOutfitId = me.defaultOutfitId;
            lhs.outfitId = me.outfitId;
            lhs.scale = me.scale;
            lhs.hireable = me.hireable;
            lhs.fireable = me.fireable;
            lhs.station = me.station;
        }

		/// <summary>
		/// Level is capped at 10 × playthru, and XP is only added below that cap. The loop can gain
		/// several levels at once, each giving one point to spend. With playthru 1, level 1 and 900
		/// XP added, 900 passes 370 and 880, ending at level 3 with 2 points; the method returns
		/// true if any level was gained.
		/// </summary>
		public static bool AddXp(this MetaEmployee e, float amount)
		{
			bool result = false;
			if (e.level < 10 * FizMain.User.playthru)
			{
				e.xp += amount;
			}
			while (e.level < 10 * FizMain.User.playthru && e.xp >= MetaEmployeeManager.XpRequiredForLevel(e.level + 1))
			{
				e.level++;
				e.pointsToSpend++;
				result = true;
			}
			return result;
		}

		public static int GetCurrentSalary(this MetaEmployee e)
		{
			return MetaEmployeeManager.GetSalary(e.monthlySalaryBase, e.salaryLevel);
		}

		public static string GetFirstName(this MetaEmployee e)
		{
			// A name with no space is returned whole, and so is one whose first word is "prof." or
			// "dr." in any case: "Dr. X Y" comes back unchanged.
			int index = e.Name.IndexOf(' ');
			if (index == -1)
			{
				return e.Name;
			}
			string firstName = e.Name.Substring(0, index);
			if (firstName.ToLower() == "prof." || firstName.ToLower() == "dr.")
			{
				return e.Name;
			}
			return firstName;
		}

		public static MetaOutfit GetOutfit(this MetaEmployee e)
		{
			return MetaOutfitManager.Instance.Get(e.outfitId);
		}
	}
}
