/*
 * Holds three serializable tables of ten factors each: power lower bounds rising from 3 to 17,
 * upper bounds rising from 4 to 43.5 so the gap between them widens along the table, and accuracy
 * factors rising from 0.17 to 0.93.
 */
using UnityEngine;
using System;
using MetaFiz;

namespace Talbedex {
	[System.Serializable]
	public class DOQualityFormulae {
		public DOQualityFormulae() {
			this.powerLowerBoundFactors = new[] { 3f, 6f, 9f, 10.6f, 12.5f, 14.88f, 15.7f, 16.768f, 16.92f, 17f };

			this.powerUpperBoundFactors = new[] { 4f, 8f, 12f, 16.72f, 20.9f, 25.08f, 30.1f, 34.4f, 39.15f, 43.5f };

			// Choose the accuracy for the quality
			this.accuracyFactors = new[] { 0.17f, 0.27f, 0.37f, 0.46f, 0.55f, 0.64f, 0.72f, 0.8f, 0.87f, 0.93f};
		}
		public float[] powerLowerBoundFactors { get; set;}
		public float[] powerUpperBoundFactors { get; set;}
		public float[] accuracyFactors { get; set;}
	}
}
