/*
 * Generic base for an id-and-quantity pair. T names the Meta kind in the declaration, while only
 * the integer Id is stored.
 */
using System;
using System.ComponentModel;

namespace MetaFiz
{
	[Serializable]
	[ProtoBuf.ProtoContract]
	[ProtoBuf.ProtoInclude(100, typeof(MetaRecipeQuantityPair))]
	[ProtoBuf.ProtoInclude(101, typeof(MetaStyleQuantityPair))]
	[ProtoBuf.ProtoInclude(102, typeof(MetaTasteProfileQuantityPair))]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class MetaQuantityPair<T>
		where T : Meta
	{
		[Category("Base")]
		[ProtoBuf.ProtoMember(1)]
		[DefaultValue(-1)]
		[DisplayName("Meta Item ID")]
		public virtual int Id { get; set; }

		[Category("Base")]
		[ProtoBuf.ProtoMember(2)]
		[DisplayName("Quantity")]
		public float quantity { get; set; }

		public MetaQuantityPair()
		{
			Id = -1;
			quantity = 0f;
		}
	}
}
