/*
 * Helpers that turn a reward into display text. The description falls back from the override, to a
 * single item's description, to a single recipe's description, then to a default string.
 */
namespace MetaFiz
{
    public static class MetaRewardExtensions
    {
        #region Utility functions

        public static string GetDescription(this MetaReward r)
        {
            if (!string.IsNullOrEmpty(r.overrideDescription))
                return r.overrideDescription;

            // for item or recipe rewards, this will result in a good
            // reward description if no override
            if (r.metaItemIds != null && r.metaItemIds.Length == 1)
            {
                var rewardItem = MetaItemManager.Instance.Get(r.metaItemIds[0]);

                if (rewardItem != null)
                    return rewardItem.description;
            }
            if (r.recipesUnlocked != null && r.recipesUnlocked.Length == 1)
            {
                var rewardRecipe = MetaRecipeManager.Instance.Get(r.recipesUnlocked[0]);

                if (rewardRecipe != null)
                    return rewardRecipe.GetDescription();
            }

            return "No description.";
        }

        /// <summary>
        /// A softPrice of 0 shows "FREE"; any other value, including a negative one, goes through
        /// GetSoftPriceString.
        /// </summary>
        public static string GetPriceString(this MetaReward r)
        {
            return r.softPrice == 0 ? "FREE" : r.GetSoftPriceString();
        }

        public static string GetSoftPriceString(this MetaReward r)
        {
            return string.Format("[ffffff]`[-]{0}", r.softPrice);
        }

        #endregion
    }
}
