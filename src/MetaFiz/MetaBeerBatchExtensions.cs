/*
 * Works out figures for a beer batch and records purchases from it. The figures are customer
 * counts, the team's ingenuity total, a display label for the state, the done-for-good check,
 * revenue, cost, profit and win rate. Profit is the summed revenue minus a cost in which labor
 * plus supply is scaled by units over unitsYield. Purchase moves money and stock between the
 * batch, its marketplace and the user, then sets Dirty on both the batch and marketplace managers.
 */
using UnityEngine;

namespace MetaFiz
{
	public static class MetaBeerBatchExtensions {
		/// <summary>
		/// Adds up every kind of visit: chosen, lost to a competitor, unaffordable, or nothing
		/// bought.
		/// </summary>
		public static int GetNumCustomersShopped(this MetaBeerBatch b) { return b.numTimesChosenByCustomer + b.numTimesLostToCompetitor + b.numTimesCouldNotBeAffordedByCustomer + b.numTimesCustomerBoughtNothing; }
		public static int GetTeamCraftTotal(this MetaBeerBatch b) {
			int r = 0;
			
			foreach(var w in b.workers) {
				// Null worker slots are skipped, so empty positions add nothing to the total.
				if( null == w ) { continue; }
				
				r += w.attributes.ingenuity;
			}
			
			return r; 
		}
		
		public static string GetStateAsString(this MetaBeerBatch b) {
			switch(b.state) {
				case EBatchState.AtMarket:				{ return "At Market"; }
				case EBatchState.InStorage:				{ return "In Storage"; }
				case EBatchState.MashingBoiling:				{ return "Mashing & Boiling"; }
				case EBatchState.PromptForAction:				{ return "In Storage"; }
				case EBatchState.SoldOut:				{ return "Sold Out"; }
				case EBatchState.WaitingToBegin:				{ return "Waiting to Begin"; }
				case EBatchState.RemovedByUser:				{ return "Removed"; }
				case EBatchState.EnteredInEvent:				{ return "Used for Event"; }
				// Any state not listed falls back to its enum name.
				default: { return b.state.ToString(); }
			}
		}
		
		public static bool IsStaticEligible(this MetaBeerBatch b) {
			return b.IsDoneForever();
		}
		
		/// <summary>
		/// These four states are the ones the batch manager may move into its separate static file.
		/// </summary>
		public static bool IsDoneForever(this MetaBeerBatch b) {
			return (b.state == EBatchState.Expired || b.state == EBatchState.SoldOut ||  b.state == EBatchState.RemovedByUser || b.state == EBatchState.EnteredInEvent);
		}
		
		public static float GetTotalRevenue(this MetaBeerBatch b) {
			return
			b.salesRevenue
			+ b.recyclingRevenue
			+ b.eventRevenue;
		}
		
		public static float GetTotalCost(this MetaBeerBatch b) {
			float l = b.laborCost + b.supplyCost;
			float scaledLC = 0;
			// When unitsYield is zero, the labor and supply share is left at zero rather than
			// divided by zero.
			if( b.unitsYield > 0 ) {
			 scaledLC = l * (b.units / b.unitsYield);
			}
			return scaledLC + b.stockFeeCost + b.comissionCost;
		}
		
		public static float GetCostPerUnit(this MetaBeerBatch b)
		{
			return b.GetTotalCost() / b.units;
		}
		
		public static float GetProfit(this MetaBeerBatch b) {
			return b.GetTotalRevenue() - b.GetTotalCost();
		}
		
		public static MetaMarketplace GetMarketplace(this MetaBeerBatch b) {
			return MetaMarketplaceManager.Instance.Get(b.metaMarketplaceId);
		}
		
		public static MetaMarketplace GetOriginalMarketplace(this MetaBeerBatch b) {
			return MetaMarketplaceManager.Instance.Get(b.originalMetaMarketplaceId);
		}
		
		public static MetaRecipe GetRecipe(this MetaBeerBatch b) {
			return MetaRecipeManager.Instance.Get(b.metaRecipeId);
		}
		
		public static float GetWinVsCompetition(this MetaBeerBatch b) {
			// With no contested choices this returns 0 instead of dividing by zero; otherwise it
			// is a percentage, e.g. 3 chosen and 1 lost gives 75.
			if( b.numTimesChosenByCustomer + b.numTimesLostToCompetitor == 0 ) { return 0; }
			
			return ((float)b.numTimesChosenByCustomer / (float)(b.numTimesChosenByCustomer + b.numTimesLostToCompetitor) * 100);
		}

		public static void Purchase(this MetaBeerBatch b, int quantity) {
			if( quantity < 0 ) {
				Talbedex.Log.Error("trying to purchase negative amount!");
				// A negative quantity is clamped to 0, and the rest of the method still runs with
				// no change in amounts.
				quantity = 0;
			}
			
			if( 0 == quantity ) {
			    Talbedex.Log.Warning("buying 0 quantity");
			}
			
			//Revenue
			float revenue = b.salePrice * (float)quantity;
			// For this marketplace id revenue is zeroed, which also zeroes the commission and the
			// coins paid to the user.
			if (b.metaMarketplaceId == MetaMarketplaceManager.kTwelveBellsId) revenue = 0;
			b.salesRevenue += revenue;

			//comission
			float comission = revenue * b.GetMarketplace().commission;
			// Commission is revenue times the marketplace rate, e.g. revenue 50 at 0.1 adds 5 to
			// the batch cost.
			b.comissionCost += comission;
			
			//Available Units
			b.unitsRemaining -= quantity;
			
			// Overselling is only logged; unitsRemaining stays negative and the sale still goes
			// through.
			if( b.unitsRemaining < 0 ) {
				Talbedex.Log.Error("purchased greater quantity than we have of " + b.Name);
			}

			//Available space
			b.GetMarketplace().stockSizeAvailable += quantity;
			// The user is paid revenue net of commission.
			global::FizMain.User.AddCoins(revenue - comission);

			MetaBeerBatchManager.Instance.Dirty = true;
			MetaMarketplaceManager.Instance.Dirty = true;
		}
	}
}
