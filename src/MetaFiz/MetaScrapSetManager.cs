/*
 * Singleton manager for scrap sets, read from metaScrapSets.xml. PostLoad flattens the weighted
 * recipe pairs of visible, unfinished sets into one array, and GetScrap makes weighted random
 * picks from it. MarkFinished records a finished recipe in each set and removes it from the array.
 * UpdateList must therefore run before MarkFinished or GetScrap.
 */
using System.Collections.Generic;
using System.Linq;
using Talbedex;

namespace MetaFiz
{
    public class MetaScrapSetManager : MetaManager<MetaScrapSet>
    {
        #region Singleton

        protected MetaScrapSetManager() { }
        private static MetaScrapSetManager _sInstance = new MetaScrapSetManager();
        public static MetaScrapSetManager Instance { get { return _sInstance; } }

        #endregion

        #region Members

        // list array of valid recipe ids for picking scrap
        private MetaRecipeQuantityPair[] _overallListArray;

        #endregion

        #region Public methods

        /// <summary>
        /// The first time a set is seen, this also unlocks every ingredient of its remaining
        /// recipes and marks the managers dirty. A save is requested once per set.
        /// </summary>
        public void UpdateList()
        {
            var templist = new List<MetaRecipeQuantityPair>();

            foreach (var set in VisibleData.Where(x => !x.EntireSetIsFinished()))
            {
                // Read once per set, so setting the flag below does not stop the remaining pairs
                // of this set from unlocking their ingredients in this same pass.
                var unlockIngredients = !set.recipeIngredientsHaveBeenUnlocked;
                foreach (var pair in set.weightedCollectibleRecipes)
                {
                    // need this condition to save memory
                    if (set.recipeIdsFinished.Contains(pair.Id))
                        continue;

                    // if the set is unlocked but the ingredients
                    // have never been added to the players inventory...
                    if (unlockIngredients)
                    {
                        foreach (var ingredient in pair.GetMetaItem<MetaRecipe>().GetIngredientsList())
                            MetaRewardManager.Instance.UnlockMetaItem(ingredient);

                        MetaItemManager.Instance.Dirty = true;
                        set.recipeIngredientsHaveBeenUnlocked = true;
                        Instance.Dirty = true;
                    }

                    templist.Add(pair);
                }

                SaveManager.Instance.SaveWhenAppropriate();
            }

            _overallListArray = templist.ToArray();
        }

        /// <summary>
        /// Uses Data, not VisibleData, so hidden unfinished sets are marked too. It then drops
        /// every pair with recipeId from the picking array.
        /// </summary>
        public void MarkFinished(int recipeId)
        {
            foreach (var set in Data.Where(x => !x.EntireSetIsFinished()))
                set.MarkFinished(recipeId);

            _overallListArray = _overallListArray.Where(x => x.Id != recipeId).ToArray();
        }

        /// <summary>
        /// Returns -1 when the weighted pick yields no recipe.
        /// </summary>
        public int GetScrap()
        {
            var metaRecipe = Utils.SelectWeightedItem<MetaRecipe>(_overallListArray);

            return metaRecipe == null ? -1 : metaRecipe.id;
        }

        #endregion

        #region Overrides of MetaManager<MetaScrapSet>

        protected override bool Patch(MetaScrapSet itemToBeSaved, int oldVersionNumber, MetaScrapSet newData, int newVersionNumber)
        {
            _data.Remove(itemToBeSaved);
            _data.Add(newData);

            return true;
        }

        public override bool PostLoad()
        {
            // The picking array is built here, before the base PostLoad runs.
            UpdateList();

            return base.PostLoad();
        }

        public override string GetFilename()
        {
            return "metaScrapSets.xml";
        }

        #endregion
    }
}
