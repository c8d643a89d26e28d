/*
 * Loads marketplace definitions from metaMarketplaces.xml through the MetaManager base and exposes
 * them through one static instance. After a load, PostLoad asks MarketplaceManager to update.
 * Patch merges a newer definition from the file into a saved marketplace record. It copies the
 * design fields from the file, carries the player's used stock over to the new maximum, and lets
 * the lock and visibility flags move only toward unlocked and visible, so a data change never
 * takes that progress away.
 */
using Talbedex;
using System;

namespace MetaFiz
{
    public class MetaMarketplaceManager : MetaManager<MetaMarketplace>
    {
        public const int kTwelveBellsId = 22;
        public const int kEddysBodegaId = 26;
        public const int kYourBodegaID = 52;

        public const int kBackersBarId = 35;
        public const int kDiveBarId = 11;

        protected MetaMarketplaceManager()
        {
        }

        /// <summary>
        /// Created once when the type initializes; the protected constructor stops outside code
        /// from making further instances, except through a subclass.
        /// </summary>
        private static MetaMarketplaceManager _sInstance = new MetaMarketplaceManager();

        public static MetaMarketplaceManager Instance
        {
            get { return _sInstance; }
        }

        public override string GetFilename()
        {
            return "metaMarketplaces.xml";
        }

        /// <summary>
        /// Runs after the data has loaded and always reports success, whatever
        /// MarketplaceManager.Update does.
        /// </summary>
        public override bool PostLoad()
        {
            MarketplaceManager.Instance.Update();
            return true;
        }

        /// <summary>
        /// Overwrites the saved record in place with the file's values and always returns true.
        /// Stock and the Locked and Visible flags are the only fields that keep anything from the
        /// saved side.
        /// </summary>
        protected override bool Patch(MetaMarketplace savedItem, int savedVersionNumber, MetaMarketplace newItemFromFile, int newVersionNumber)
        {
            savedItem.closeMonth = newItemFromFile.closeMonth;
            savedItem.competitionScoreMax = newItemFromFile.competitionScoreMax;
            savedItem.competitionScoreMin = newItemFromFile.competitionScoreMin;
            savedItem.customerBudgetMax = newItemFromFile.customerBudgetMax;
            savedItem.customerBudgetMin = newItemFromFile.customerBudgetMin;
            savedItem.customerThirstMax = newItemFromFile.customerThirstMax;
            savedItem.customerThirstMin = newItemFromFile.customerThirstMin;
            savedItem.customerPriceSensitivityMin = newItemFromFile.customerPriceSensitivityMin;
            savedItem.customerPriceSensitivityMax = newItemFromFile.customerPriceSensitivityMax;
            savedItem.customersPerMonth = newItemFromFile.customersPerMonth;
            savedItem.Name = newItemFromFile.Name;
            savedItem.numCompetingBeersMax = newItemFromFile.numCompetingBeersMax;
            savedItem.numCompetingBeersMin = newItemFromFile.numCompetingBeersMin;
            savedItem.openMonth = newItemFromFile.openMonth;
            savedItem.parentMarketplaceId = newItemFromFile.parentMarketplaceId;
            savedItem.stockFee = newItemFromFile.stockFee;

            // The stock already used is kept, not the stock that remains. Saved max 100 and
            // available 70 give a diff of 30. A new max of 80 gives 50 available, and a new max of
            // 20 gives Math.Max(0, -10) = 0. The diff must be read before stockSizeMax is
            // overwritten on the next step.
            var diff = savedItem.stockSizeMax - savedItem.stockSizeAvailable;
            savedItem.stockSizeAvailable = Math.Max(0, newItemFromFile.stockSizeMax - diff);

            savedItem.stockSizeMax = newItemFromFile.stockSizeMax;
            savedItem.weightedCustomerTasteProfiles = newItemFromFile.weightedCustomerTasteProfiles;
            savedItem.weightedPossibleCompetitionBatches = newItemFromFile.weightedPossibleCompetitionBatches;
            savedItem.notifyOnOpen = newItemFromFile.notifyOnOpen;
            savedItem.rewardId = newItemFromFile.rewardId;
            savedItem.description = newItemFromFile.description;
            savedItem.customersPerMonthStringOverride = newItemFromFile.customersPerMonthStringOverride;

            // One-way change: the file can unlock a marketplace but can never lock it again.
            if (!newItemFromFile.Locked && savedItem.Locked)
            {
                savedItem.Locked = false;
            }

            // One-way as well: the file can reveal a hidden marketplace but can never hide a
            // visible one.
            if (newItemFromFile.Visible && !savedItem.Visible)
            {
                savedItem.Visible = true;
            }

            return true;
        }

    }
}
