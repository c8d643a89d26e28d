/*
 * Caches which beer batches are for sale at each marketplace, and opens or closes marketplaces as
 * game time passes. BuildBatchesForSaleCache seeds the cache, and Add/Remove keep it current. Each
 * Update compares every visible marketplace's open state with ShouldBeOpen for the current
 * year-months. On a mismatch it opens or closes the marketplace and flags the marketplace menu to
 * rebuild. It also runs UpdateClient on open marketplaces. Any state change is folded into a
 * single dirty-and-save step at the end of the update.
 */
using UnityEngine;
using System.Collections.Generic;
using MetaFiz;
using Talbedex;

public class MarketplaceManager
{
	
	bool _saveAtEndOfUpdate;
	
	/// <summary>
	/// The same list instance is returned for every marketplace id with no cache entry, so it has
	/// to stay empty.
	/// </summary>
	List<MetaBeerBatch> _emptyList = new List<MetaBeerBatch>();
	
	/// <summary>
	/// Lists are created on the first add for an id and are kept even after all their batches are
	/// removed.
	/// </summary>
	Dictionary<int, List<MetaBeerBatch>> _batchesForSaleByMarketplaceId = new Dictionary<int, List<MetaBeerBatch>>();
	
	MarketplaceManager()
	{
		
	}
	
	public static MarketplaceManager Instance
	{
		get { return Singleton<MarketplaceManager>.Instance; }
	}
	
	/// <summary>
	/// Appends to the existing cache without clearing it. A batch qualifies when it is not done
	/// forever and its marketplace id is not -1.
	/// </summary>
	public void BuildBatchesForSaleCache()
	{
		foreach (var batch in MetaBeerBatchManager.Instance.Data)
		{
			if(!batch.IsDoneForever() && batch.metaMarketplaceId != -1)
			{
				AddBatchForSale(batch.metaMarketplaceId, batch);
			}
		}
	}
	
	/// <summary>
	/// Duplicates are not checked, so adding the same batch twice lists it twice.
	/// </summary>
	public void AddBatchForSale(int marketplaceId, MetaBeerBatch batch)
	{
		if (!_batchesForSaleByMarketplaceId.ContainsKey(marketplaceId))
		{
			List<MetaBeerBatch> l = new List<MetaBeerBatch>();
			_batchesForSaleByMarketplaceId.Add(marketplaceId, l);
		}
		
		_batchesForSaleByMarketplaceId[marketplaceId].Add(batch);
	}
	
	/// <summary>
	/// Only the first matching entry is removed; an unknown id or a missing batch just logs a
	/// warning.
	/// </summary>
	public void RemoveBatchForSale(int marketplaceId, MetaBeerBatch batch)
	{
		if (_batchesForSaleByMarketplaceId.ContainsKey(marketplaceId))
		{
			if(!_batchesForSaleByMarketplaceId[marketplaceId].Remove(batch))
			{
				Log.Warning(string.Format("_batchesForSaleByMarketplaceId for marketplaceId {0} doesn't contain batch {1}.", marketplaceId, batch.Name));
			}
		}
		else
		{
			Log.Warning(string.Format("_batchesForSaleByMarketplaceId doesn't ContainKey for marketplaceId {0}.", marketplaceId));
		}
	}
	
	public List<MetaBeerBatch> GetBatchesForSale(int marketplaceId)
	{
		if (!_batchesForSaleByMarketplaceId.ContainsKey(marketplaceId))
		{
			return _emptyList;
		}
		
		return _batchesForSaleByMarketplaceId[marketplaceId];
	}
	
	/// <summary>
	/// Only raises a flag. Several changes in one Update therefore cause one save, which happens at
	/// that Update's end.
	/// </summary>
	public void SaveAtEndOfUpdate()
	{
		_saveAtEndOfUpdate = true;
	}

	public void Update()
	{
		var currentYearMonths = FizMain.User.GetCurrentYearMonths();
		
		foreach(var marketplace in MetaMarketplaceManager.Instance.Data)
		{
			if(!marketplace.Visible)
				continue;
			
			var shouldBeAvailable = marketplace.ShouldBeOpen(currentYearMonths);
			
			if(marketplace.isOpen != shouldBeAvailable)
			{
				MenuBaseSingleton<MarketplaceMenu>.Instance.updateList = true;
				
				if(shouldBeAvailable)
				{
					marketplace.Open();
					SaveAtEndOfUpdate();
				}
				else
				{
					marketplace.Close();
					SaveAtEndOfUpdate();
				}
			}
			
			if(marketplace.isOpen)
			{
				marketplace.UpdateClient();
			}
		}
		
		// The flag is cleared before saving, so the next Update starts fresh even if it makes no
		// changes.
		if(_saveAtEndOfUpdate)
		{
			_saveAtEndOfUpdate = false;
			
			MetaMarketplaceManager.Instance.Dirty = true;
			SaveManager.Instance.SaveWhenAppropriate();
		}
	}
	
}
