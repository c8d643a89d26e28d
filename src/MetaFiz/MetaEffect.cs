/*
 * Defines an effect: display text and a sprite, a chance, an optional flavor id, and additive and
 * multiplicative modifiers. The modifiers are grouped as XP, quality, maximum quality, yield, brew
 * time, employee stats, mice spawning and shelf life. The type only holds these values for
 * serialization and for editing in a property grid.
 */
using System;
using System.ComponentModel;

using ProtoBuf;

namespace MetaFiz
{
	[Serializable, ProtoContract]
	public class MetaEffect : Meta
	{
		/// <summary>
		/// Field numbers restart at 1 here. protobuf-net stores subtype members in their own nested
		/// message, so they do not clash with Meta's numbers.
		/// </summary>
		[Category("Base cont.")]
		[ProtoMember(1)]
		public string description { get; set; }

		[Category("Base cont.")]
		[ProtoMember(2)]
		public string floatingText { get; set; }

		[Category("Base cont.")]
		[ProtoMember(3)]
		public string spriteName { get; set; }

		[Category("Base cont.")]
		[DefaultValue(1.0f)]
		[ProtoMember(4)]
		public float chance { get; set; }

		[Category("Base cont.")]
		[DefaultValue(0)]
		[ProtoMember(5)]
		public int sortOrderZeroIsFirst { get; set; }

		[Category("Flavor")]
		[DefaultValue(-1)]
		[ProtoMember(6)]
		public int addFlavorId { get; set; }

		[Category("XP")]
		[DefaultValue(0)]
		[ProtoMember(7)]
		public int addXp { get; set; }

		[Category("XP")]
		[DefaultValue(1f)]
		[ProtoMember(8)]
		public float factorXp { get; set; }

		[Category("Quality")]
		[DefaultValue(0)]
		[ProtoMember(9)]
		public int addQuality { get; set; }

		[Category("Quality")]
		[DefaultValue(1f)]
		[ProtoMember(10)]
		public float factorQuality { get; set; }

		[Category("Quality")]
		[DefaultValue(0)]
		[ProtoMember(11)]
		public int addMaxQualityAllowed { get; set; }

		[Category("Quality")]
		[DefaultValue(1f)]
		[ProtoMember(12)]
		public float factorMaxQualityAllowed { get; set; }

		[Category("Brewing")]
		[DefaultValue(1f)]
		[ProtoMember(13)]
		public float factorYield { get; set; }

		[Category("Brewing")]
		[DefaultValue(1f)]
		[ProtoMember(14)]
		public float factorBrewTime { get; set; }

		[Category("Brewing")]
		[DefaultValue(1f)]
		[ProtoMember(15)]
		public float factorEmployeeStats { get; set; }

		[Category("Brewing")]
		[DefaultValue(0.0f)]
		[ProtoMember(16)]
		public float addChanceToSpawnMice { get; set; }

		[Category("Other")]
		[DefaultValue(1f)]
		[ProtoMember(17)]
		public float factorShelfLife { get; set; }

		/// <summary>
		/// Each factor starts at 1, chance at 1, the mice chance at 0 and addFlavorId at -1, each
		/// matching its DefaultValue so untouched values are not written.
		/// </summary>
		public MetaEffect()
		{
			this.chance = 1.0f;
			this.addFlavorId = -1;
			this.factorXp = 1.0f;
			this.factorQuality = 1.0f;
			this.factorYield = 1.0f;
			this.factorBrewTime = 1.0f;
			this.factorEmployeeStats = 1.0f;
			this.factorShelfLife = 1.0f;
			this.factorMaxQualityAllowed = 1.0f;
			this.addChanceToSpawnMice = 0.0f;
		}
	}
}
