/*
 * Singleton manager for item shop sets in metaItemShopSets.xml; the shop counts as enabled once
 * the first set is visible.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MetaFiz
{
    public class MetaItemShopSetManager : MetaManager<MetaItemShopSet> 
    {
        public bool IsEnabled()
        {
            // False when set kFirstSetId is missing or not visible.
            return Get(kFirstSetId) != null && Get(kFirstSetId).Visible;
        }

		protected MetaItemShopSetManager(){}
		private static MetaItemShopSetManager _sInstance = new MetaItemShopSetManager();
		public static MetaItemShopSetManager Instance{get{ return _sInstance; }}

        /// <summary>
        /// A set that was visible stays visible after the patch.
        /// </summary>
        protected override bool Patch(MetaItemShopSet itemToBeSaved, int oldVersionNumber, MetaItemShopSet newData, int newVersionNumber)
        {
            _data.Remove(itemToBeSaved);
            _data.Add(newData);
            if (itemToBeSaved.Visible)
            {
                newData.Visible = true;
            }
            return true;
        }
        public override string GetFilename() { return "metaItemShopSets.xml"; }

        public const int kFirstSetId = 0;
        public const int kCretaceousAmberSetId = 4;
    }
}
