using System.Linq;

namespace MetaFiz
{
    public static class MetaScrapSetExtensions
    {
        #region Utility functions

        /// <summary>
        /// Returns whether the whole set is done. Unknown or already-finished ids change nothing
        /// and trigger no save.
        /// </summary>
        public static bool MarkFinished(this MetaScrapSet s, int id)
        {
            // check to see if id exists within the set
            if (!s.weightedCollectibleRecipes.Any(x => x.Id == id))
                return s.EntireSetIsFinished();

            // check to see if already finished
            if (s.recipeIdsFinished.Contains(id))
                return s.EntireSetIsFinished();

            // add to already finished
            var templist = s.recipeIdsFinished.ToList();
            templist.Add(id);
            s.recipeIdsFinished = templist.ToArray();

            // Locked doubles as the set-finished flag and is set once every collectible id is
            // recorded.
            if (s.PlayerIsFinishedCollecting())
                s.Locked = true;

            // Mark dirty before asking for a save, so this change goes into it.
            MetaScrapSetManager.Instance.Dirty = true;
            Talbedex.SaveManager.Instance.SaveWhenAppropriate();

            return s.EntireSetIsFinished();
        }

        public static bool EntireSetIsFinished(this MetaScrapSet s)
        {
            return s.Locked;
        }

        /// <summary>
        /// A set with no collectible recipes counts as finished.
        /// </summary>
        public static bool PlayerIsFinishedCollecting(this MetaScrapSet s)
        {
            // search for ids in collectible recipes that have not
            // been added to recipeIdsFinished
            foreach (var pair in s.weightedCollectibleRecipes)
            {
                if (!s.recipeIdsFinished.Contains(pair.Id))
                    return false;
            }

            return true;
        }

        #endregion
    }
}
