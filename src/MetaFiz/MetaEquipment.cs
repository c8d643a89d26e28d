/*
 * Defines a priced piece of equipment with a prefab name, a work station type, a sort order, a
 * description, an effect id, an icon and an optional required equipment id.
 */
using System;
using System.ComponentModel;

using ProtoBuf;

namespace MetaFiz
{
	[Serializable, ProtoContract]
	public class MetaEquipment : RewardableMeta
	{
		public const string kPrefabPrefix = "Prefabs/Game/Equipment/";

		[ProtoMember(1)]
		public string prefabName { get; set; }

		[DefaultValue(EWorkStation.Idle)]
		[ProtoMember(2)]
		public EWorkStation type { get; set; }

		[DefaultValue(0)]
		[ProtoMember(3)]
		public int price { get; set; }

		[DefaultValue(0)]
		[ProtoMember(4)]
		public int sortOrder { get; set; }

		[ProtoMember(5)]
		public string description { get; set; }

		[ProtoMember(6)]
		public int effectId { get; set; }

		[DefaultValue(-1)]
		[ProtoMember(7)]
		public int requiredEquipmentId { get; set; }

		[ProtoMember(8)]
		public string iconPrefabName { get; set; }

		/// <summary>
		/// requiredEquipmentId and rewardId start at -1 to match their DefaultValue. effectId has
		/// no DefaultValue and starts at 0.
		/// </summary>
		public MetaEquipment()
		{
			type = EWorkStation.Idle;
			requiredEquipmentId = -1;
			rewardId = -1;
		}
	}
}
