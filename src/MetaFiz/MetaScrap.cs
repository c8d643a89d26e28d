/*
 * Defines a scrap set: weighted recipe pairs to collect, the ids of recipes already finished, and
 * a flag recording whether their ingredients have been unlocked.
 */
using System;
using System.ComponentModel;

using ProtoBuf;

namespace MetaFiz
{
	[Serializable]
	[ProtoContract]
	public class MetaScrapSet : Meta
	{
		[ProtoMember(1)]
		public MetaRecipeQuantityPair[] weightedCollectibleRecipes { get; set; }

		[Browsable(false)]
		[ProtoMember(2)]
		public int[] recipeIdsFinished { get; set; }

		[Browsable(false)]
		[DefaultValue(false)]
		[ProtoMember(3)]
		public bool recipeIngredientsHaveBeenUnlocked { get; set; }

		/// <summary>
		/// This forwards to Meta.Locked but declares its own field 4 and a DefaultValue of false.
		/// The constructor's false matches that default, unlike Meta, whose constructor sets true.
		/// </summary>
		[DefaultValue(false)]
		[ProtoMember(4)]
		public override bool Locked
		{
			get
			{
				return base.Locked;
			}
			set
			{
				base.Locked = value;
			}
		}

		public MetaScrapSet()
		{
			this.weightedCollectibleRecipes = new MetaRecipeQuantityPair[0];
			this.recipeIdsFinished = new int[0];
			this.Locked = false;
		}
	}
}
