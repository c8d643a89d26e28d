/*
 * Middle base for definitions that carry a reward id. protobuf-net maps its seven subtypes to tags
 * 100 to 106.
 */
using System;
using System.ComponentModel;

using ProtoBuf;

namespace MetaFiz
{
	[Serializable, ProtoContract]
	[ProtoInclude(100, typeof(MetaChallenge))]
	[ProtoInclude(101, typeof(MetaEmployee))]
	[ProtoInclude(102, typeof(MetaEquipment))]
	[ProtoInclude(103, typeof(MetaEvent))]
	[ProtoInclude(104, typeof(MetaItem))]
	[ProtoInclude(105, typeof(MetaMarketplace))]
	[ProtoInclude(106, typeof(MetaRecipe))]
	public class RewardableMeta : Meta
	{
		/// <summary>
		/// The shown subclass constructors set this to -1 so it matches this DefaultValue.
		/// </summary>
		[Category("Reward")]
		[DefaultValue(-1)]
		[ProtoMember(1)]
		public virtual int rewardId { get; set; }
	}
}
