/*
 * Singleton store of beer batches that saves them to the device in two protobuf files. One file
 * holds active batches; the other, the static file, holds batches flagged isMarkedStatic once they
 * are finished for good. On save, once 30 or more unflagged finished batches exist, they are
 * flagged and the static file is rewritten, while the main file gets only unflagged batches. On
 * load, the static file's items are patched and appended to the data, then any finished batch
 * still unflagged is flagged. Delete and Backup handle both files and their _bak copies.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using ProtoBuf;

namespace MetaFiz
{
	public class MetaBeerBatchManager : MetaManager<MetaBeerBatch> {
		public const float kDefaultBrewTimeMonths = 2.0f;

		/// <summary>
		/// Kept in memory per batch id; an id with no entry counts as updated.
		/// </summary>
		private Dictionary<int, bool> _gossipUpdatedByBatchId = new Dictionary<int, bool>();
		
		/// <summary>
		/// Set when batches are newly flagged static and cleared once the static file has been
		/// written.
		/// </summary>
		private bool _staticDataNeedsSaving;
		
		private static MetaBeerBatchManager _sInstance = new MetaBeerBatchManager();
		public static MetaBeerBatchManager Instance {
			get { return _sInstance; }
		}
		
		protected MetaBeerBatchManager() {
		}
		
		public override bool LoadsFromDeviceOnly() {
			return true;
		}
		
		public override string GetFilename() { return "metaBeerBatches.xml"; }
		
		public void MarkGossipUpdated(int batchId, bool updated)
		{
			if( !_gossipUpdatedByBatchId.ContainsKey(batchId) )
			{
				_gossipUpdatedByBatchId.Add(batchId, updated);
			}
			else
			{
				_gossipUpdatedByBatchId[batchId] = updated;
			}
		}

		public bool HasGossipBeenUpdated(int batchId)
		{
			if( _gossipUpdatedByBatchId.ContainsKey(batchId) )
			{
				return _gossipUpdatedByBatchId[batchId];
			}

			// A batch with no recorded flag is treated as already updated.
			return true;			
		}
		
		private string StaticDataKey {
			get {
				// Built from the loaded player's proto file name, so each player id gets its own
				// static file.
				return string.Format("static_{0}", GetProtoFileName(Talbedex.SaveManager.Instance.LoadedPid));
			}
		}
		
		public override bool Delete() {
			string staticFile = Path.Combine(SerializationUtils.GetInternalStoragePath(), StaticDataKey);
			
			if( File.Exists(staticFile) ) {
				File.Delete(staticFile);
			}

			// The backup name swaps .bytes for _bak.bytes, the same name Backup writes to.
			staticFile = staticFile.Replace(".bytes", "_bak.bytes");
			if( File.Exists(staticFile) ) {
				File.Delete(staticFile);
			}
			
			return base.Delete();
		}
		
		public override void Backup() {
			if( !LoadsFromFileOnly() ) {
				string dataFile = Path.Combine(SerializationUtils.GetInternalStoragePath(), GetProtoFileName(Talbedex.SaveManager.Instance.LoadedPid));
				FileInfo info = new FileInfo(dataFile);
				// A missing or empty main file ends the backup early, also skipping the static
				// file, so an empty file never replaces an existing backup.
				if( !info.Exists || info.Length <= 0 ) {
					return;
				}
				File.Copy(dataFile, dataFile.Replace(".bytes", "_bak.bytes"), true);
				
				string staticFile = Path.Combine(SerializationUtils.GetInternalStoragePath(), StaticDataKey);
				info = new FileInfo(staticFile);
				if( !info.Exists || info.Length <= 0 ) {
					return;
				}
				File.Copy(staticFile, staticFile.Replace(".bytes", "_bak.bytes"), true);
			}
		}
		
		protected override bool SaveToDevice() {
			// Flagging runs before the array is built, so newly flagged batches leave the main
			// file in this same save.
			MarkEligibleDataStatic(30); // only mark items after 30 batches are done for backing up
				
			using( MemoryStream ms = new MemoryStream() ) {
				// The same _dommFromDevice container is reused for both files, and its array is
				// reassigned before each write.
				if( null == _dommFromDevice ) {
					_dommFromDevice = new DOMetaManager<MetaBeerBatch>();
				}
					
				_dommFromDevice.array = _data.Where(x => !x.isMarkedStatic).ToList();
				_dommFromDevice.versionNumber = VersionNumber;
				_dommFromDevice.nextUniqueId = NextUniqueId;
				MetaHelper.PFSerializer.Serialize(ms, _dommFromDevice);

				byte[] data = ms.ToArray();
				
				if( UsesEncryption ) {
					SimpleAES aes = new SimpleAES();
					data = aes.EncryptBytes(data);
				}
				
				File.WriteAllBytes(Path.Combine(SerializationUtils.GetInternalStoragePath(), GetProtoFileName(Talbedex.SaveManager.Instance.LoadedPid)), data);
			}
			
			// The static file is rewritten only when flagging has set the flag.
			if( _staticDataNeedsSaving ) {
				SaveStaticDataToDevice();
			}
			
			return true;
		}
		
		public void MarkEligibleDataStatic(int threshold) {
			var eligibleData = _data.Where(x => x.IsStaticEligible() && !x.isMarkedStatic);
			
			// Below the threshold nothing is flagged, e.g. with threshold 30 and 29 eligible
			// batches all stay in the main file. Count runs the lazy query once, and the foreach
			// runs it again.
			if( eligibleData.Count() >= threshold ) {
				_staticDataNeedsSaving = true;
				// Marks the manager dirty so the new split between files gets saved.
				_dirty = true;
				
				foreach( var itm in eligibleData ) {
					itm.isMarkedStatic = true;
				}
			}
		}
		
		protected void SaveStaticDataToDevice() {
			using( MemoryStream ms = new MemoryStream() ) {
				if( null == _dommFromDevice ) {
					_dommFromDevice = new DOMetaManager<MetaBeerBatch>();
				}
					
				_dommFromDevice.array = _data.Where(x => x.isMarkedStatic).ToList();
				_dommFromDevice.versionNumber = VersionNumber;
				_dommFromDevice.nextUniqueId = NextUniqueId;
				MetaHelper.PFSerializer.Serialize(ms, _dommFromDevice);

				byte[] data = ms.ToArray();
				
				if( UsesEncryption ) {
					SimpleAES aes = new SimpleAES();
					data = aes.EncryptBytes(data);
				}
				
				File.WriteAllBytes(Path.Combine(SerializationUtils.GetInternalStoragePath(), StaticDataKey), data);
			}
			
			_staticDataNeedsSaving = false;
		}
		
		public override bool PostLoad() {
			global::MarketplaceManager.Instance.BuildBatchesForSaleCache();
						
			// Each static item is patched using the static file's own version number before it
			// joins _data.
			var staticData = GetDOMetaManagerFromProto(false, Path.Combine(SerializationUtils.GetInternalStoragePath(), StaticDataKey));
			if( null != staticData ) {
				foreach(var item in staticData.array) {
					PatchDeviceOnlyMeta(item, staticData.versionNumber);
				}
				
				_data.AddRange(staticData.array);
			}
			
			// A threshold of 1 flags any finished batch still in the main file, so the next save
			// moves it out.
			MarkEligibleDataStatic(1); // set to 1 in case we failed to static a prior session

			return base.PostLoad();
		}

		
		/// Quick accessor functions
		public static MetaBeerBatch HoldingAreaBatch {
			// Returns the first batch awaiting action, or null if there is none.
			get { return _sInstance.Data.FirstOrDefault(x => x.state == EBatchState.PromptForAction); }
		}

		public MetaBeerBatch HighestQualityBatch {

			get {
				// Starting at -1 lets a quality-0 batch win. Ties keep the earliest batch, and
				// empty data returns null.
				var highestScore = -1;
				MetaBeerBatch topBatch = null;

				foreach(var batch in this.Data) {
					if (batch.quality > highestScore) {
						topBatch = batch;
						highestScore = batch.quality;
					}
				}
				return topBatch;
			}
		}
	}
}
