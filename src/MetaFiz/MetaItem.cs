/*
 * Defines an item with a type, an owned quantity, a sprite, an override identifier and attached
 * effect ids, plus constant sprite names.
 */
using System;
using System.ComponentModel;

using ProtoBuf;

namespace MetaFiz
{
	[Serializable, ProtoContract]
	public class MetaItem : RewardableMeta
	{
		public const string kGrainSpriteName = "grain";
		public const string kHopSpriteName = "hop";
		public const string kWaterSpriteName = "water";
		public const string kYeastSpriteName = "yeast";
		public const string kModifierSpriteName = "recipe_modifier";

		[DefaultValue(EItemType.Unknown)]
		[ProtoMember(1)]
		public EItemType type { get; set; }

		[ProtoMember(2)]
		public string description { get; set; }

		[DefaultValue(0)]
		[ProtoMember(3)]
		public int quantityOwned { get; set; }

		/// <summary>
		/// DefaultValue(true) matches the constructor, so true is never written and comes back from
		/// the constructor on read, while false is stored.
		/// </summary>
		[DefaultValue(true)]
		[ProtoMember(4)]
		public bool canPurchasedFromBrewMenu { get; set; }

		[ProtoMember(5)]
		public string spriteName { get; set; }

		[ProtoMember(6)]
		public string overrideIdentifier { get; set; }

		[ProtoMember(7)]
		public int[] effectIds { get; set; }

		public MetaItem()
		{
			rewardId = -1;
			effectIds = new int[0];
			canPurchasedFromBrewMenu = true;
		}

		public override string ToString()
		{
			// The type is left-aligned in 24 columns so that names line up in listings.
			return string.Format("{0,-24} {1}", type, Name);
		}
	}
}
