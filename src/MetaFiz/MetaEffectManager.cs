/*
 * Singleton manager for effect records loaded from metaEffects.xml only; a patch swaps in new data
 * without keeping any saved field.
 */
using UnityEngine;

namespace MetaFiz
{
    public class MetaEffectManager : MetaManager<MetaEffect>
    {
		public const int kCUEffectId = 168;

        protected MetaEffectManager() { }
		private static MetaEffectManager _sInstance = new MetaEffectManager();
		public static MetaEffectManager Instance { get { return _sInstance; } }
		protected override bool Patch(MetaEffect itemToBeSaved, int oldVersionNumber, MetaEffect newData, int newVersionNumber)
		{
			_data.Remove(itemToBeSaved);
			_data.Add(newData);
			return true;
		}
		public override bool LoadsFromFileOnly() { return true; }
        public override string GetFilename() { return "metaEffects.xml"; }
    }
}
