/*
 * Defines a recipe: required ingredient ids, a style id, inherent effect ids, an optional parent
 * and copy source, ingredient swaps, a scrap count, a favorite flag and a new-to-user flag.
 */
using System;
using System.ComponentModel;

using ProtoBuf;

namespace MetaFiz
{
	[Serializable, ProtoContract]
	public class MetaRecipe : RewardableMeta
	{
		[Browsable(false)]
		[DefaultValue(0)]
		[ProtoMember(1)]
		public int sortOrderZeroIsFirst { get; set; }

		[ProtoMember(2)]
		[BeginExpanded]
		public int[] requiredIngredients { get; set; }

		[ProtoMember(3)]
		public int styleId { get; set; }

		[ProtoMember(4)]
		[BeginExpanded]
		public int[] inherentEffects { get; set; }

		[DefaultValue(-1)]
		[ProtoMember(5)]
		public int parentRecipeId { get; set; }

		[ProtoMember(6)]
		public string overrideDescription { get; set; }

		[ProtoMember(7)]
		[BeginExpanded]
		public IngredientSwap[] ingredientSwaps { get; set; }

		[DefaultValue(true)]
		[ProtoMember(8)]
		public bool isNewToUser { get; set; }

		[DefaultValue(-1)]
		[ProtoMember(9)]
		public int copiedFromId { get; set; }

		[Browsable(false)]
		[DefaultValue(0)]
		[ProtoMember(10)]
		public int numScraps { get; set; }

		[Browsable(false)]
		[DefaultValue(false)]
		[ProtoMember(11)]
		public bool favorited { get; set; }

		/// <summary>
		/// All arrays start empty rather than null. parentRecipeId and copiedFromId start at -1 and
		/// isNewToUser at true, each matching its DefaultValue so these values are skipped on
		/// write.
		/// </summary>
		public MetaRecipe()
		{
			rewardId = -1;
			requiredIngredients = new int[0];
			inherentEffects = new int[0];
			parentRecipeId = -1;
			ingredientSwaps = new IngredientSwap[0];
			isNewToUser = true;
			copiedFromId = -1;
			numScraps = 0;
		}
	}
}
