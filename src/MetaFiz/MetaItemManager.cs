/*
 * Singleton manager for item records in metaItems.xml, with ids for special items and a visibility
 * filter.
 */
using UnityEngine;

namespace MetaFiz
{
    public class MetaItemManager : MetaManager<MetaItem>
    {
		public const int kWildcardId = 0;
		public const int kWhiteBeesHoneyId = 53;
		public const int kChunkOfCretaceousAmberId = 54;
		public const int kUprumChampionsPendantId = 55;
		public const int kKeyToEddysBodegaId = 56;
		public const int kBansheeTearsId = 57;

        protected MetaItemManager() { }
		private static MetaItemManager _sInstance = new MetaItemManager();
		public static MetaItemManager Instance { get { return _sInstance; } }
        /// <summary>
        /// Keeps quantityOwned from the saved item; Visible and unlocked carry over when the saved
        /// copy had them, so new data cannot hide or relock an item.
        /// </summary>
        protected override bool Patch(MetaItem itemToBeSaved, int oldVersionNumber, MetaItem newData, int newVersionNumber)
        {
            _data.Remove(itemToBeSaved);
            _data.Add(newData);
            newData.quantityOwned = itemToBeSaved.quantityOwned;
            if (itemToBeSaved.Visible)
            {
                newData.Visible = true;
            }
            if (!itemToBeSaved.Locked)
            {
                newData.Locked = false;
            }
            return true;
        }
        public override string GetFilename() { return "metaItems.xml"; }
        /// <summary>
        /// The kWildcardId item never counts as visible.
        /// </summary>
        protected override bool VisibleFilter(MetaItem item) { return item.id != kWildcardId && item.Visible; }
	}
}
