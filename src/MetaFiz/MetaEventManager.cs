using System.Collections.Generic;
using System.Linq;
using Talbedex;

namespace MetaFiz
{
	public class MetaEventManager : MetaManager<MetaEvent>
	{
		// Event Ids
		public const int kSissyFussEventId = 31;
		public const int kEddysBrewdegaEventId = 76;
		public const int kRiddleSoSweetEventId = 77;
		public const int kEdmundsYouthEventId = 74;
		public const int kBlauForBlauEventId = 78;
		public const int kAllGrownUprumEventId = 79;
		public const int kGreatWhiteAleId = 15;
		public const int kMaltyMagnateId = 71;


		protected MetaEventManager() { }

		private static MetaEventManager _sInstance = new MetaEventManager();
		protected override bool VisibleFilter(MetaEvent x)
		{
			return base.VisibleFilter(x);
		}

		//====================
		#region Properties
		public static MetaEventManager Instance
		{
			get
			{
				return _sInstance;
			}
		}
		#endregion Properties

		//====================
		#region Methods
		protected override bool Patch(MetaEvent itemToBeSaved, int oldVersionNumber, MetaEvent newData, int newVersionNumber)
		{
			_data.Remove(itemToBeSaved);
			_data.Add(newData);

			// Any values that we don't want to overwrite should go here.
			newData.isOpen = itemToBeSaved.isOpen;
			newData.openAttempted = itemToBeSaved.openAttempted;
			newData.entries = itemToBeSaved.entries;
			newData.numTimesOpened = itemToBeSaved.numTimesOpened;
			newData.visibleAtMonths = itemToBeSaved.visibleAtMonths;

			// Only overwrite live events that aren't over yet.
			if (newData.isDynamicEvent && itemToBeSaved.Visible)
			{
				if (newData.GetReward() == null)  // Don't overwrite any rewards that were given to it while the user was playing
				{
					newData.rewardId = itemToBeSaved.rewardId;
				}

				newData.openMonth = itemToBeSaved.openMonth;
				newData.closeMonth = itemToBeSaved.closeMonth;
				newData.unitsRequired = itemToBeSaved.unitsRequired;
				newData.scoreToWinMax = itemToBeSaved.scoreToWinMax;
				newData.scoreToWinMin = itemToBeSaved.scoreToWinMin;

				// Added at the last moment when we were planning to upgrade how events worked for dynamic events.
				if (newData.styleRequired == -1)
				{
					newData.styleRequired = itemToBeSaved.styleRequired;
				}

				newData.entryFee = itemToBeSaved.entryFee;

				EventManager.Instance.UpdateDynamicEventAfterPatching(newData);
			}

			// If we finally deigned to show the event, do so
			if (!newData.Visible && itemToBeSaved.Visible)
			{
				newData.Visible = true;
			}

			// If there was no specified lock setting, take the players.
			newData.Locked = itemToBeSaved.Locked;
			return true;
		}

		public override bool PostLoad()
		{
			// On load, do a check to make sure all non-dynamic events have challenge completion values.
			return !(from x in _data where !x.isDynamicEvent && x.unitsRequired <= 0 select x).Any();
		}

		public override string GetFilename()
		{
			return "metaEvents.xml";
		}
		#endregion Methods
	}
}
