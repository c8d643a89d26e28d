/*
 * Extension helpers for batch workers: InitWorker copies an employee's attributes onto a worker,
 * and the static lookups read quality-formula tables from FizMain.
 */
using UnityEngine;

namespace MetaFiz
{
	public static class BatchWorkerHelper
	{
		public static void InitWorker(this BatchWorker bw, int employeeId)
		{
			bw.metaEmployeeId = employeeId;
			MetaEmployee me = null;
			if(FizMain.GetCharacter(employeeId) != null)
				me = FizMain.GetCharacter(employeeId).metaEmployee;
			
			bw.quality = 0;
			bw.attributes = new EmployeeAttributes();
			
			if(me == null)
			{	
				// An id of -1 means no employee, so the worker stays zeroed without logging an
				// error.
				if(employeeId != -1)
					Talbedex.Log.Error("Could not find employee with id " + employeeId);
				
				return;
			}
			
			// Dexterity, intelligence and patience are rounded to whole numbers, while ingenuity
			// is copied unrounded.
			bw.attributes.dexterity 	= Mathf.RoundToInt(me.attributes.dexterity);
			bw.attributes.ingenuity 	= me.attributes.ingenuity;
			bw.attributes.intelligence 	= Mathf.RoundToInt(me.attributes.intelligence);
			bw.attributes.patience 	 	= Mathf.RoundToInt(me.attributes.patience);
		}

		public static float GetQualityAddedLowerBound(int power)
		{
			// power is 1-based, so power 1 reads index 0.
			return FizMain.Instance.qualityFormulae.powerLowerBoundFactors[power-1];
		}
		public static float GetQualityAddedUpperBound(int power)
		{
			return FizMain.Instance.qualityFormulae.powerUpperBoundFactors[power-1];
		}
		
		// 0-10
		public static float GetChanceToAddQuality(int statPoints, int statPointsPossible)
		{
			// statPoints to accurancyFactors
			float conversionRatio = 10.0f / statPointsPossible;
			
			// Scales the stat onto 1-10: 7 of 14 possible gives 7 × 10/14 = 5, index 4, and 0
			// points is raised to 1, index 0.
			int conversionStatPoints = Mathf.Max(1, Mathf.RoundToInt(statPoints * conversionRatio));
			
			// the formula, stored in the quality formulae
			return FizMain.Instance.qualityFormulae.accuracyFactors[conversionStatPoints-1];
		}
	}
}
