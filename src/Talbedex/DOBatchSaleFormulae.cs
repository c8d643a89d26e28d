using UnityEngine;
using System;
using MetaFiz;

namespace Talbedex {
	[System.Serializable]
	public class DOBatchSaleFormulae {
		public DOBatchSaleFormulae() {


			this.styleMatchBonusFactor = 1f;

			this.desiredFlavorBonusFactor = 0.3f;

			// Up to a 60% penalty for each disliked quality
			this.dislikedFlavorPenaltyFactor = 0.6f;

			// Percentage lost from the original sell price per percent the markup is above markupMin
			this.markupPenaltyFactor = 0.4f;

			this.markupMin = 0f;

			this.markupPenaltyPivot = 1.5f;
			this.markupMax = 9999999f;
		}
		public float styleMatchBonusFactor { get; set;}
		public float desiredFlavorBonusFactor { get; set;}
		public float dislikedFlavorPenaltyFactor { get; set;}
		public float markupPenaltyFactor { get; set;}
		public float markupMin { get; set;}
		public float markupPenaltyPivot { get; set;}
		public float  markupMax { get; set;}
	}
}
