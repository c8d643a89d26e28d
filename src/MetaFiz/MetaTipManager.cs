/*
 * Singleton manager for tips that shows a tip by key in TipModal, queueing requests while the
 * modal is open. The caller has to drive ProcessQueue to replay them in order.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Talbedex;

namespace MetaFiz
{
    public class MetaTipManager : MetaManager<MetaTip> 
    {
        protected MetaTipManager() { }
		private static MetaTipManager _sInstance = new MetaTipManager();
		public static MetaTipManager Instance { get { return _sInstance; } }
		
		private List<Action> _queue = new List<Action>();
		
		public MetaTip Get(string key)
		{
			// Returns the first tip with this key, or null when none matches.
			return _data.FirstOrDefault(x => x.key == key);
        }
		
		public void ShowTip(string key)
		{
			// While the modal is open, the request is stored as a retry instead of being shown.
			if (TipModal.Instance.Visible)
			{
				_queue.Add(() => ShowTip(key));
				return;
			}
			MetaTip tip = Get(key);
			if (tip != null && tip.Visible)
			{
				TipModal.Instance.Show(tip);
			}
		}

		/* Returns true if it popped off and executed an action from the queue */
		public bool ProcessQueue()
		{
			// Runs the oldest action before removing it; if the modal is still open, the retry
			// queues itself again at the end, so it is not lost.
			if (_queue.Any())
			{
				_queue[0]();
				_queue.RemoveAt(0);
				return true;
			}
			return false;
		}

        public override bool LoadsFromDeviceOnly() { return false; }

		/// <summary>
		/// Keeps the saved Visible flag over the new data's.
		/// </summary>
		protected override bool Patch(MetaTip itemToBeSaved, int oldVersionNumber, MetaTip newData, int newVersionNumber)
		{
			newData.Visible = itemToBeSaved.Visible;
			_data.Remove(itemToBeSaved);
			_data.Add(newData);
			return true;
		}
        public override string GetFilename() { return "metaTips.xml"; }
    }
}
