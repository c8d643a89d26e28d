/*
 * Extension helpers for recipes that look up styles, items and other recipes through the manager
 * singletons. They build descriptions, estimate cost from ingredient reward prices, and check or
 * apply a derived recipe's ingredient swaps against its parent. They also follow copy chains, list
 * ingredients, copy fields and shuffle ingredient order in place. The file also declares empty
 * classes under System namespaces.
 */
using System.Linq;

namespace MetaFiz
{
    public static class MetaRecipeExtensions
    {
        #region Utility functions

        /// <summary>
        /// With no style, this returns the plain description. Otherwise it appends a new line
        /// holding the style's name and description inside inline colour markup.
        /// </summary>
        public static string GetDescription(this MetaRecipe r)
        {
            if (r.GetStyle() == null)
                return GetDescriptionWithoutStyle(r);

            return r.GetDescriptionWithoutStyle() +
                   string.Format("\n[444444]{0}: {1}[-]", r.GetStyle().Name, r.GetStyle().description);
        }

        public static string GetDescriptionWithoutStyle(this MetaRecipe r)
        {
            return !string.IsNullOrEmpty(r.overrideDescription) ? r.overrideDescription : "No description.";
        }

        /// <summary>
        /// Adds up the reward softPrice of each ingredient id, so an id listed twice counts twice.
        /// Ids with no item or no reward add nothing. Example: ingredients [a, a, b] priced 10, 10
        /// and 5 give 25.
        /// </summary>
        public static int GetEstimatedCost(this MetaRecipe r)
        {
            var estimatedCost = 0;

            foreach (var ingredient in r.requiredIngredients)
            {
                var metaItem = MetaItemManager.Instance.Get(ingredient);

                if (metaItem != null && metaItem.GetReward() != null)
                    estimatedCost += metaItem.GetReward().softPrice;
            }
            return estimatedCost;
        }

        /// <summary>
        /// A derived recipe (parentRecipeId not -1) is valid when its parent exists and every
        /// swap's toBeReplacedId occurs in the parent's ingredients; its own ingredient count is
        /// not checked. A base recipe is valid only when it has exactly
        /// GameConstants.numAllowedIngredients ingredients.
        /// </summary>
        public static bool IsValid(this MetaRecipe r)
        {
            if (r.parentRecipeId != -1)
            {
                var parent = MetaRecipeManager.Instance.Get(r.parentRecipeId);

                if (parent == null)
                    return false;

                var ingredientList = parent.requiredIngredients.ToList();

                foreach (var swap in r.ingredientSwaps)
                {
                    var index = ingredientList.IndexOf(swap.toBeReplacedId);

                    if (index == -1)
                        return false;
                }
                return true;
            }

            return r.requiredIngredients.Length == GameConstants.numAllowedIngredients;
        }

        public static MetaStyle GetStyle(this MetaRecipe r)
        {
            return MetaStyleManager.Instance.Get(r.styleId);
        }

        /// <summary>
        /// Recurses through copiedFromId links until it reaches a recipe whose copiedFromId is -1,
        /// and returns that root.
        /// </summary>
        public static MetaRecipe GetOriginalRecipe(this MetaRecipe r)
        {
            if (r.copiedFromId == -1)
                return r;
            return GetOriginalRecipe(MetaRecipeManager.Instance.Get(r.copiedFromId));
        }

        /// <summary>
        /// Skips wildcard slots and ids with no item, so the result can be shorter than
        /// requiredIngredients; the order is kept.
        /// </summary>
        public static System.Collections.Generic.List<MetaItem> GetIngredientsList(this MetaRecipe r)
        {
            var ingriedients = new System.Collections.Generic.List<MetaItem>();

            foreach (var ingredientId in r.requiredIngredients)
            {
                if (ingredientId == MetaItemManager.kWildcardId)
                    continue;

                var metaItem = MetaItemManager.Instance.Get(ingredientId);

                if (metaItem != null)
                    ingriedients.Add(metaItem);
            }

            return ingriedients;
        }

        /// <summary>
        /// index must be within requiredIngredients.
        /// </summary>
        public static bool SlotIsGlobalWildcard(this MetaRecipe r, int index)
        {
            return r.requiredIngredients[index] == MetaItemManager.kWildcardId;
        }

        /// <summary>
        /// Returns the type of the item in that slot, or EItemType.Unknown when the id has no item.
        /// </summary>
        public static EItemType GetSlotWildcardType(this MetaRecipe r, int index)
        {
            var metaItem = MetaItemManager.Instance.Get(r.requiredIngredients[index]);

            return (metaItem != null) ? metaItem.type : EItemType.Unknown;
        }

        /// <summary>
        /// Rebuilds requiredIngredients from the parent's list with each swap applied to the first
        /// match. Swaps with no match are skipped. Because the list is edited as it goes, a later
        /// swap can target an id that an earlier swap put in: parent [1,2,3] with swaps 2→5 then
        /// 5→7 gives [1,7,3]. A missing parent leaves the recipe unchanged.
        /// </summary>
        public static void UpdateToParent(this MetaRecipe r)
        {
            if (r.parentRecipeId != -1)
            {
                var parent = MetaRecipeManager.Instance.Get(r.parentRecipeId);

                if (parent == null)
                    return;

                var ingredientList = parent.requiredIngredients.ToList();

                foreach (var swap in r.ingredientSwaps)
                {
                    var index = ingredientList.IndexOf(swap.toBeReplacedId);

                    if (index == -1)
                        continue;

                    ingredientList[index] = swap.newId;
                }

                r.requiredIngredients = ingredientList.ToArray();
            }
        }

        /// <summary>
        /// inherentEffects and requiredIngredients get fresh arrays through ToArray. copiedFromId
        /// is set to the source's id, so GetOriginalRecipe can trace back to it.
        /// </summary>
        public static void CopyFrom(this MetaRecipe lhs, MetaRecipe other)
        {
            lhs.Name = other.Name;
            lhs.Visible = other.Visible;
            lhs.Locked = other.Locked;
            lhs.inherentEffects = other.inherentEffects.ToArray();
            lhs.requiredIngredients = other.requiredIngredients.ToArray();
            lhs.styleId = other.styleId;
            lhs.parentRecipeId = other.parentRecipeId;
            lhs.ingredientSwaps = other.ingredientSwaps;
            lhs.overrideDescription = other.overrideDescription;

            lhs.copiedFromId = other.id;
            lhs.numScraps = other.numScraps;
        }

        /// <summary>
        /// An in-place Fisher–Yates shuffle that walks n down from Length-1 to 1 and swaps slot n
        /// with a random k in [0, n]. For length 3: n=2 picks k from {0,1,2}, then n=1 picks k from
        /// {0,1}.
        /// </summary>
        public static void Shuffle(this MetaRecipe recipe)
        {
            var rnd = new System.Random();
            var n = recipe.requiredIngredients.Length;
            while (n > 1)
            {
                n--;

                var k = rnd.Next(n + 1);
                var value = recipe.requiredIngredients[k];
                recipe.requiredIngredients[k] = recipe.requiredIngredients[n];
                recipe.requiredIngredients[n] = value;
            }
        }

        #endregion
    }
}

// overrides so i dont need to include the main assemblies from unity
namespace System.Drawing.Design
{
    public class UITypeEditor
    {
    }

    public class MultilineStringEditor
    {
    }
}

namespace System.ComponentModel.Design
{
    public class MultilineStringEditor
    {
    }

    public class CollectionEditor
    {
    }
}
