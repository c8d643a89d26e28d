/*
 * Keeps the recipe table as a singleton. It matches a slot-by-slot list of ingredient ids to the
 * best-fitting recipe and holds per-session scrap description text keyed by recipe id. It can also
 * reshuffle every base recipe's ingredients while trying to keep each ingredient list distinct
 * from all others. Variant recipes, those whose parentRecipeId is not -1, are never shuffled
 * themselves. After a shuffle, or after a load that applied patches this session, each variant is
 * refreshed from its parent in ascending id order. Patch carries the player's progress on a recipe
 * over to newly shipped data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Talbedex;

namespace MetaFiz
{
	public class MetaRecipeManager : MetaManager<MetaRecipe>
	{
		public const int kBlankRecipeId = 0;
		public const int kTutorialRecipeId = 25;
		public const int kMaltyMagnateRecipeId = 8;
		public const int kFizRecipeId = 96;
		public const int kLowestCostRecipeId = 1;
		public const int kEddysTerribaleRecipeId = 97;
		protected MetaRecipeManager() {}

		/// <summary>
		/// Session-only text per recipe id. Clearing blanks the value but keeps the key, so the
		/// getter returns an empty string both for cleared ids and for ids never set.
		/// </summary>
		private Dictionary<int, string> _sessionScrapDescriptionsByRecipeId = new Dictionary<int, string>();

		private static MetaRecipeManager _sInstance = new MetaRecipeManager();

		public void ClearSessionScrapDescription(int recipeId)
		{
			if (_sessionScrapDescriptionsByRecipeId.ContainsKey(recipeId))
			{
				_sessionScrapDescriptionsByRecipeId[recipeId] = string.Empty;
			}
		}

		public string GetSessionScrapDescription(int recipeId)
		{
			if (!_sessionScrapDescriptionsByRecipeId.ContainsKey(recipeId))
			{
				return string.Empty;
			}
			return _sessionScrapDescriptionsByRecipeId[recipeId];
		}

		/// <summary>
		/// Adds the entry or overwrites an existing one, so repeated calls for the same id never
		/// throw.
		/// </summary>
		public void SetSessionScrapDescription(int recipeId, string val)
		{
			if (_sessionScrapDescriptionsByRecipeId.ContainsKey(recipeId))
			{
				_sessionScrapDescriptionsByRecipeId[recipeId] = val; 
			}
			else
			{
				_sessionScrapDescriptionsByRecipeId.Add(recipeId, val);
			}
		}

		/// <summary>
		/// itemIds is indexed by slot and needs at least numAllowedIngredients entries. A recipe
		/// survives only if no slot breaks the inner loop. Reaching the last slot records it with
		/// its count of non-wildcard matches, and the highest count wins. For example, if one
		/// accepted recipe has 3 concrete slots and another has 5, the 5-slot recipe is returned.
		/// Returns null when no recipe fits.
		/// </summary>
		public MetaRecipe MatchRecipe(List<int> itemIds)
		{
			Dictionary<MetaRecipe, int> potentialRecipes = null;
			foreach (var recipe in _data)
			{
				int numMatched = 0;
				if (recipe.id == kBlankRecipeId)
				{
					continue;
				}

				if (recipe.requiredIngredients.Length != GameConstants.numAllowedIngredients)
				{
					continue;
				}

				// The tutorial recipe stops matching once the new-user tutorial is done, and the
				// Malty Magnate recipe only matches after it is done.
				if (FizMain.User.tutorialStep == ETutorialStep.DoneNewUserTutorial && recipe.id == kTutorialRecipeId)
				{
					continue;
				}

				if (recipe.id == kMaltyMagnateRecipeId && FizMain.User.tutorialStep < ETutorialStep.DoneNewUserTutorial)
				{
					continue;
				}
		
				for (int i = 0; i < GameConstants.numAllowedIngredients; i++)
				{
					// Any of these five items in any slot rules out every recipe except the Fiz
					// recipe.
					if (recipe.id != kFizRecipeId && (itemIds[i] == (int)EMetaItemId.MalVodka 
						|| itemIds[i] == (int)EMetaItemId.OldFashionedBitters
						|| itemIds[i] == (int)EMetaItemId.MalNap
						|| itemIds[i] == (int)EMetaItemId.MimosaMix
						|| itemIds[i] == (int)EMetaItemId.Nachos))
					{
						break;
					}

					// Wildcard slots accept any item but do not raise numMatched, so a more
					// specific recipe outranks a looser one.
					if (!recipe.SlotIsGlobalWildcard(i) && recipe.requiredIngredients[i] != itemIds[i])
					{
						break;
					}
					else if (!recipe.SlotIsGlobalWildcard(i))
					{
						numMatched++;
					}

					// Only reached when no earlier slot broke out, meaning every slot matched.
					if (i == (GameConstants.numAllowedIngredients - 1))
					{
						if (potentialRecipes == null)
						{
							potentialRecipes = new Dictionary<MetaRecipe, int>();
						}

						potentialRecipes.Add(recipe, numMatched);
					}
				}
			}

			if (potentialRecipes != null && potentialRecipes.Count > 0)
			{
				// On a tie, the entry that FirstOrDefault meets first is returned.
				var highestMatched = potentialRecipes.Max(x => x.Value);

				return potentialRecipes.FirstOrDefault(x => x.Value == highestMatched).Key;
			}

			return null;
		}

		public static MetaRecipeManager Instance
		{
			get
			{
				return _sInstance;
			}
		}

		public override string GetFilename()
		{
			return "metaRecipes.xml";
		}

		protected override bool VisibleFilter(MetaRecipe x)
		{
			// A recipe shows when the base rule allows it or the player holds at least one scrap
			// of it, but never when it is player-created.
			return (base.VisibleFilter(x) || x.numScraps > 0) && !x.PlayerCreated;
		}

		public override bool PostLoad()
		{
			if (WasPatchedThisSession)
			{
				// Runs only when patching happened this load, so variants pick up their parents'
				// updated data.
				var variants = _data.Where(x => x.parentRecipeId != -1).ToList();
				variants.Sort((x, y) => x.id.CompareTo(y.id));
				foreach (var variant in variants)
				{
					variant.UpdateToParent();
				}
			}
			return base.PostLoad();
		}

		/// <summary>
		/// Swaps the stored recipe for the new data and copies over scraps, the new flag, sort
		/// order and favorite. Locked and Visible are copied only in their more open state: an
		/// unlocked recipe stays unlocked and a visible one stays visible. Otherwise the new data's
		/// own values hold.
		/// </summary>
		protected override bool Patch(MetaRecipe itemToBeSaved, int oldVersionNumber, MetaRecipe newData, int newVersionNumber)
		{
			_data.Remove(itemToBeSaved);
			_data.Add(newData);
			newData.numScraps = itemToBeSaved.numScraps;
			newData.isNewToUser = itemToBeSaved.isNewToUser;
            newData.sortOrderZeroIsFirst = itemToBeSaved.sortOrderZeroIsFirst;
			newData.favorited = itemToBeSaved.favorited;
			if (!itemToBeSaved.Locked)
			{
				newData.Locked = itemToBeSaved.Locked;
			}

			if (itemToBeSaved.Visible)
			{
				newData.Visible = itemToBeSaved.Visible;
			}

			return true;
		}

		/// <summary>
		/// Each base recipe except Fiz is reshuffled up to 500 times until IsUnique passes. Malty
		/// Magnate then gets a second search of up to 100000 tries. That search needs both
		/// uniqueness and a wildcard in slot 5, 7 or 8, and restores the saved original list if it
		/// fails.
		/// </summary>
		public void ShuffleRecipes()
		{
			List<int> maltyMagnateRequired = null;

			foreach (var recipe in _data.Where(x => x.parentRecipeId == -1))
            {
                if (recipe.id == kFizRecipeId)
                    continue;

                if (recipe.id == kMaltyMagnateRecipeId)
				{
					// Copied before any shuffling, so the fallback after 100000 failed tries
					// restores the pre-shuffle list.
					maltyMagnateRequired = recipe.requiredIngredients.ToList();
				}
                int tries = 0;
                do
                {
                    recipe.Shuffle();
                    tries++;
                } while (!IsUnique(recipe) && tries < 500);

				if (recipe.id == kMaltyMagnateRecipeId)
				{
					tries = 0;
					do
					{
						recipe.Shuffle();
						tries++;
						if (IsUnique(recipe) && HasAtLeastOneBlankIngredientInLastThird(recipe))
						{
							break;
						}
					} while (tries < 100000);
					if (tries >= 100000)
					{
						recipe.requiredIngredients = maltyMagnateRequired.ToArray();
						Log.Warning(string.Format("Recipe {0} exceeded shuffle tries, either could not satisfy HasAtLeastOneBlankIngredientInLastThird(), or could have the same ingredients as another recipe. Reverting to original required ingredient list.", recipe.Name));
					}
				}
				else if (tries >= 500)
                {
                    Log.Warning(string.Format("Recipe {0} could not be made unique, could have the same ingredients as another recipe.", recipe.Name));
                }
            }

			// Variants are refreshed only after every parent has its final ingredients.
			List<MetaRecipe> variants = _data.Where(x => x.parentRecipeId != -1).ToList();
			variants.Sort((x, y) => x.id.CompareTo(y.id));
			foreach (var variant in variants)
			{
                variant.UpdateToParent();
            }
        }

        /// <summary>
        /// Assumes at least nine slots and checks only indices 5, 7 and 8 for the wildcard id.
        /// </summary>
        private bool HasAtLeastOneBlankIngredientInLastThird(MetaRecipe recipe)
        {
			if (recipe.requiredIngredients[5] == MetaItemManager.kWildcardId)
			{
				return true;
			}
			else if (recipe.requiredIngredients[7] == MetaItemManager.kWildcardId)
			{
				return true;
			}
			else if (recipe.requiredIngredients[8] == MetaItemManager.kWildcardId)
			{
				return true;
			}
			return false;
        }

        /// <summary>
        /// Returns false when another recipe with a different id has the same item id at every
        /// index of this recipe's list. A shorter other list counts as different, but a longer one
        /// that shares the whole list as a prefix counts as a duplicate. An empty list is always
        /// unique.
        /// </summary>
        public bool IsUnique(MetaRecipe recipe)
        {
            foreach (var otherRecipe in _data)
            {
                if (otherRecipe.id == recipe.id)
                    continue;
                for (int i = 0; i < recipe.requiredIngredients.Length; i++)
                {
                    if (i >= otherRecipe.requiredIngredients.Length || recipe.requiredIngredients[i] != otherRecipe.requiredIngredients[i])
                    {
                        break;
                    }
                    else if (i == recipe.requiredIngredients.Length - 1)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
	}
}
