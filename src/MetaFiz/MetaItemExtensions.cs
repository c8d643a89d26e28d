/*
 * Classifies items as recipe ingredients, decides whether they appear in the brew menu and
 * supplies sprite names and identifiers with fallbacks.
 */
using UnityEngine;

namespace MetaFiz
{
    public static class MetaItemExtensions
    {
		/// <summary>
		/// Grain, Hop, Water, Yeast and RecipeModifier are the only ingredient types.
		/// </summary>
		public static bool IsRecipeIngredient(this MetaItem i)
		{
			if (i.type == EItemType.Grain || i.type == EItemType.Hop ||
				i.type == EItemType.Water || i.type == EItemType.Yeast ||
				i.type == EItemType.RecipeModifier)
			{
				return true;
			}
			return false;
		}
		public static bool IsShownInBrewMenuIngredientsList(this MetaItem i)
		{
			// Items purchasable from the brew menu always show; other ingredients only while some
			// are owned.
			if (i.canPurchasedFromBrewMenu)
			{
				return true;
			}
			if (!i.IsRecipeIngredient())
			{
				return false;
			}
			return i.quantityOwned > 0;
		}

        /// <summary>
        /// An explicit spriteName wins; otherwise each ingredient type has a default, and other
        /// types return spriteName as it is.
        /// </summary>
        public static string GetAdjustedSpriteName(this MetaItem i)
        {
            if (!string.IsNullOrEmpty(i.spriteName))
            {
                return i.spriteName;
            }
            switch (i.type)
            {
                case EItemType.Grain:
                    return "grain";
                case EItemType.Hop:
                    return "hop";
                case EItemType.Water:
                    return "water";
                case EItemType.Yeast:
                    return "yeast";
				case EItemType.RecipeModifier:
					return "recipe_modifier";
				default:
					return i.spriteName;
            }
        }

        public static string GetIdentifier(this MetaItem i)
        {
            if (!string.IsNullOrEmpty(i.overrideIdentifier))
            {
                return i.overrideIdentifier;
            }
            return i.id.ToString();
        }

    }
}
