/*
 * Singleton manager for flavor records, read only from metaFlavors.xml.
 */
namespace MetaFiz
{
    public class MetaFlavorManager : MetaManager<MetaFlavor>
    {
		protected MetaFlavorManager() {}
		private static MetaFlavorManager _sInstance = new MetaFlavorManager();
		public static MetaFlavorManager Instance { get { return _sInstance; } }
		public override bool LoadsFromFileOnly() { return true; }
        public override string GetFilename() { return "metaFlavors.xml"; }
	}
}
