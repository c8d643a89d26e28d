/*
 * Singleton manager for outfit data, read from metaOutfits.xml and not restricted to device-only
 * loading. Its Patch override replaces a stored outfit with newer data while keeping the player's
 * state.
 */
namespace MetaFiz
{
    public class MetaOutfitManager : MetaManager<MetaOutfit>
    {
        #region Singleton
        protected MetaOutfitManager() { }
        private static MetaOutfitManager _sInstance = new MetaOutfitManager();
        public static MetaOutfitManager Instance { get { return _sInstance; } }
        #endregion

        #region Consts
        public const int kCUOutfitId = 37;
        #endregion

        #region Public methods

        public override bool LoadsFromDeviceOnly()
        {
            return false;
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Swaps the stored item for newData in _data, then copies Visible, Locked and inUse from
        /// the old item, so the player's progress survives the replacement.
        /// </summary>
        protected override bool Patch(MetaOutfit itemToBeSaved, int oldVersionNumber, MetaOutfit newData, int newVersionNumber)
        {
            _data.Remove(itemToBeSaved);
            _data.Add(newData);
            newData.Visible = itemToBeSaved.Visible;
            newData.Locked = itemToBeSaved.Locked;
            newData.inUse = itemToBeSaved.inUse;

            return true;
        }
        #endregion

        #region Overrides of MetaManager
        public override string GetFilename()
        {
            return "metaOutfits.xml";
        }
        #endregion
    }
}
