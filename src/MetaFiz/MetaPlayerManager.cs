/*
 * Holds the player records through the MetaManager base and exposes them through one static
 * instance. Its players load from the device only, and it saves on unload when dirty. It also
 * keeps session state used elsewhere: the idle-time counter that AddGameTime updates, and the flag
 * that lets the low-funds modal appear only once until something resets it. When the modal is
 * dismissed, it hands the player any missing ingredients for the lowest-cost recipe, and it can
 * open the brew menu with that recipe filled in.
 */
using Talbedex;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MetaFiz
{
    public class MetaPlayerManager : MetaManager<MetaPlayer>
    {
        public const int kMaxStaff = 4;

        protected MetaPlayerManager()
        {
        }

        private static MetaPlayerManager _sInstance = new MetaPlayerManager();

        public static MetaPlayerManager Instance
        {
            get { return _sInstance; }
        }

        /// <summary>
        /// Per-session counter, not saved with the player; AddGameTime adds to it and resets it.
        /// </summary>
        public float SessionIdleTimeSeconds = 0;

        public bool APlayerHasCompletedCareer
        {
            // True when any loaded player has finished the career, and false when no players are
            // loaded.
            get { return _data.Any(x => x.careerComplete); }
        }

        /// <summary>
        /// Public and static, so it is shared across players. Once the modal has shown, it stays
        /// off until some code sets it back to true.
        /// </summary>
        public static bool showLowFundsModalEnabled = true;
        public static void ShowLowFundsModal()
        {
            if (!showLowFundsModalEnabled)
            {
                return;
            }
            showLowFundsModalEnabled = false;
            var mb = new ModalBase();
            mb.DestroyOnHide = true;
            mb.DisableGameClockOnShow = true;
            mb.SetDimensions(860, 460);
            mb.PrefabGo.name = "LowFundsModal";
            // A "Go Now" button is offered only outside the brew menu, since inside it the recipe
            // can be filled in place.
            if (UIManager.Instance.CurrentMenu != MenuBaseSingleton<BrewMenu>.Instance)
            {
                mb.AddButton("Go Now", delegate
                {
                    mb.Hide();
                    GiveLowFundsRecipeIngredients();

                    if (PurchaseIngredientsModal.Instance.Visible)
                    {
                        PurchaseIngredientsModal.Instance.Hide();
                    }

                    UIManager.Instance.ChangeMenu(MenuBaseSingleton<BrewMenu>.Instance);
                    // The recipe fill is deferred with CallLater so that it runs after the menu
                    // change.
                    Utils.CallLater(delegate
                    {
                        MenuBaseSingleton<BrewMenu>.Instance.ForceViewAndFillOfRecipe(MetaRecipeManager.Instance.Get(MetaRecipeManager.kLowestCostRecipeId));
                    });
                });
            }
            // Both buttons hand out the missing ingredients. This one fills the recipe only if the
            // brew menu is already visible.
            var lbl = (UIManager.Instance.CurrentMenu == MenuBaseSingleton<BrewMenu>.Instance) ? "Okay" : "Later";
            mb.AddButton(lbl, delegate
            {
                mb.Hide();
                GiveLowFundsRecipeIngredients();

                if (PurchaseIngredientsModal.Instance.Visible)
                {
                    PurchaseIngredientsModal.Instance.Hide();
                }

                if (MenuBaseSingleton<BrewMenu>.Instance.Visible)
                {
                    MenuBaseSingleton<BrewMenu>.Instance.ForceViewAndFillOfRecipe(MetaRecipeManager.Instance.Get(MetaRecipeManager.kLowestCostRecipeId));
                }
            });
            var recipe = MetaRecipeManager.Instance.Get(MetaRecipeManager.kLowestCostRecipeId);
            mb.SetText("Low On Funds!", string.Format("You currently don't have enough coins to buy the ingredients for a full Batch!\n\nShuffling around the store room, you manage to find the ingredients necessary to brew [{0}]{1}.[-]\n\nYou should make that and sell it at [{0}]Eddy's Bodega[-] in order to build your bankroll up.  He may even waive the Stock Fee for you.",
                "e79e00", recipe.Name));
            mb.Show();
            mb.HideX();
        }

        /// <summary>
        /// Grants, as a single reward with a notification, only the required ingredients the player
        /// has none of; a partly owned ingredient is left out. If nothing is missing, no reward is
        /// granted.
        /// </summary>
        private static void GiveLowFundsRecipeIngredients()
        {
            MetaReward rwd = new MetaReward();
            rwd.id = -5;
            rwd.Name = "LowFundsIngredientsReward";
            List<int> ids = new List<int>();
            var r = MetaRecipeManager.Instance.Get(MetaRecipeManager.kLowestCostRecipeId);
            foreach (var i in r.requiredIngredients)
            {
                var ingr = MetaItemManager.Instance.Get(i);
                if (ingr.quantityOwned == 0)
                {
                    ids.Add(i);
                }
            }
            if (ids.Count <= 0)
            {
                return;
            }
            rwd.metaItemIds = ids.ToArray();
            rwd.showNotification = true;
            MetaRewardManager.Instance.GetReward(rwd, null, null);
        }

		public override bool LoadsFromDeviceOnly()
		{
			return true;
		}

		/// <summary>
		/// Saves any unsaved changes before reporting a successful unload.
		/// </summary>
		public override bool Unload()
		{
			if (Dirty) Save();
			return true;
		}

	    /// <summary>
	    /// Reports success without doing anything else.
	    /// </summary>
	    public override bool Delete()
	    {
	        return true;
	    }

        public override string GetKeyName()
        {
            return Filename;
        }

        public override string GetProtoFileName(int pid)
        {
            return "metaPlayers.bytes";
        }

        public override string GetFilename()
        {
            return "metaPlayers.xml";
        }
    }
}
