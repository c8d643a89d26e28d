/*
 * Singleton manager for taste profiles, loaded only from metaTasteProfiles.xml. It also exposes
 * the constant kWildcardStyleId, which nothing in this class reads.
 */
namespace MetaFiz
{
    public class MetaTasteProfileManager : MetaManager<MetaTasteProfile>
    {
        #region Singleton
        protected MetaTasteProfileManager() { }
        private static MetaTasteProfileManager _sInstance = new MetaTasteProfileManager();
        public static MetaTasteProfileManager Instance { get { return _sInstance; } }
        #endregion

        public const int kWildcardStyleId = 39;

        #region Overrides of MetaManager<MetaTasteProfile>

        public override bool LoadsFromFileOnly()
        {
            return true;
        }

        public override string GetFilename()
        {
            return "metaTasteProfiles.xml";
        }
        #endregion
    }
}
