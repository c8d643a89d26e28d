/*
 * Singleton manager for employee records in metaEmployees.xml, with the shared XP table and salary
 * formula used by the employee extensions. Patching keeps player progress, and loading fills in
 * missing outfits.
 */
using UnityEngine;
using Talbedex;
using System.Linq;

namespace MetaFiz
{
    public class MetaEmployeeManager : MetaManager<MetaEmployee>
    {
		public const int kMouseId = 49;
		public const int kDrBootsId = 8;
		public const int kTapperId = 46;

        protected MetaEmployeeManager() { }
        private static MetaEmployeeManager _instance = new MetaEmployeeManager();
        public static MetaEmployeeManager Instance { get { return _instance; } }
        public static int StatRange { get { return 10; } }
		public static int[] kDefaultEmployeesToChooseFrom = { 0, 1, 52, 53 };

        public override string GetFilename() { return "metaEmployees.xml"; }
        /// <summary>
        /// Combines saved and new data so state only moves forward: hireable stays true if it was,
        /// the employee is visible if either copy is, and locked only if both are.
        /// </summary>
        protected override bool Patch(MetaEmployee itemToBeSaved, int oldVersionNumber, MetaEmployee newData, int newVersionNumber)
        {
            _data.Remove(itemToBeSaved);
            _data.Add(newData);
            if (itemToBeSaved.hireable)
            {
                newData.hireable = itemToBeSaved.hireable;
            }
            if (!newData.Visible)
            {
                newData.Visible = itemToBeSaved.Visible;
            }
            if (newData.Locked)
            {
                newData.Locked = itemToBeSaved.Locked;
            }
            return true;
        }

		/// <summary>
		/// An outfitId of -1 falls back to defaultOutfitId, and the manager is marked dirty so the
		/// change gets saved.
		/// </summary>
		public override bool PostLoad()
		{
			foreach (MetaEmployee e in _data.Where(x => x.outfitId == -1))
			{
				e.outfitId = e.defaultOutfitId;
				this.Dirty = true;
			}
			return true;
		}

		/// <summary>
		/// Fixed thresholds for levels 1 to 10; any other level uses 70·L² + 300·L, so level 11
		/// needs 11770 and level 0 needs 0.
		/// </summary>
		public static float XpRequiredForLevel(int level)
		{
			switch (level)
			{
				case 1:
					return 0;
				case 2:
					return 370;
				case 3:
					return 880;
				case 4:
					return 1530;
				case 5:
					return 2320;
				case 6:
					return 3250;
				case 7:
					return 4320;
				case 8:
					return 5530;
				case 9:
					return 6880;
				case 10:
					return 8370;
				default: return 70 * level * level + 300 * level;
			}
		}

		/// <summary>
		/// Base pay compounded by 7% per level above 1, truncated: base 1000 at level 3 gives 1144;
		/// level 1 or lower returns the base.
		/// </summary>
		public static int GetSalary(int basePay, int level)
		{
			float c = basePay;
			for (int i = 1; i < level; i++)
			{
				c *= 1.07f;
			}
			return (int)c;
		}
    }
}
