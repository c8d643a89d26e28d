/*
 * Resolves an equipment prefab's resource path, checks its prerequisite and manages equipment
 * records in metaEquipment.xml.
 */
using UnityEngine;

namespace MetaFiz
{
	public static class MetaEquipmentExtensions
	{
		public static string GetFullPrefabPath(this MetaEquipment e)
		{
			return "Prefabs/Game/Equipment/" + e.prefabName;
		}
			
		/// <summary>
		/// True unless the required equipment exists and is locked; a requiredEquipmentId with no
		/// record counts as satisfied.
		/// </summary>
		public static bool PlayerHasRequiredEquipment(this MetaEquipment e)
		{
			return !(MetaEquipmentManager.Instance.Get(e.requiredEquipmentId) != null && MetaEquipmentManager.Instance.Get(e.requiredEquipmentId).Locked);
		}
	}

	public class MetaEquipmentManager : MetaManager<MetaEquipment>
    {
        protected MetaEquipmentManager(){}
        private static MetaEquipmentManager _sInstance = new MetaEquipmentManager();
        public static MetaEquipmentManager Instance{get{ return _sInstance; }}
        public override string GetFilename(){ return "metaEquipment.xml"; }
		/// <summary>
		/// Keeps the saved Locked and Visible flags over the new data's.
		/// </summary>
		protected override bool Patch(MetaEquipment itemToBeSaved, int oldVersionNumber, MetaEquipment newData, int newVersionNumber)
		{
			_data.Remove(itemToBeSaved);
			_data.Add(newData);
			newData.Locked = itemToBeSaved.Locked;
			newData.Visible = itemToBeSaved.Visible;
			return true;
		}

		/// <summary>
		/// Type Tv is never counted as visible, on top of the base filter.
		/// </summary>
		protected override bool VisibleFilter(MetaEquipment x)
		{
			return base.VisibleFilter(x) && x.type != EWorkStation.Tv;
		}
    }
}
