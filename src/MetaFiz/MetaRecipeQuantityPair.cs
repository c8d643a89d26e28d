/*
 * A recipe pair whose overriding Id also receives the base constructor's -1.
 */
using System;

namespace MetaFiz
{
	[Serializable]
	[ProtoBuf.ProtoContract]
	public class MetaRecipeQuantityPair : MetaQuantityPair<MetaRecipe>
	{
		[ProtoBuf.ProtoMember(1)]
		public override int Id { get; set; }
	}
}
