/*
 * Singleton manager for styles, loaded only from metaStyles.xml. After loading it caches the style
 * whose id is NoneStyleId in the static NoneStyle.
 */
namespace MetaFiz
{
    public class MetaStyleManager : MetaManager<MetaStyle>
    {
        #region Singleton
        protected MetaStyleManager() { }
        private static MetaStyleManager _sInstance = new MetaStyleManager();
        public static MetaStyleManager Instance { get { return _sInstance; } }
        #endregion

        public static MetaStyle NoneStyle { get; private set; }
        public static int NoneStyleId { get { return 30; } }

        #region Overrides of MetaManager<MetaStyle>
        public override string GetFilename()
        {
            return "metaStyles.xml";
        }

        public override bool LoadsFromFileOnly()
        {
            return true;
        }

        /// <summary>
        /// Does not call the base PostLoad. It returns false when the style is missing, which makes
        /// MetaFactory.Load report failure.
        /// </summary>
        public override bool PostLoad()
        {
            NoneStyle = Get(NoneStyleId);

            return NoneStyle != null;
        }

        /// <summary>
        /// Replaces the stored style with newData outright; no fields carry over.
        /// </summary>
        protected override bool Patch(MetaStyle itemToBeSaved, int oldVersionNumber, MetaStyle newData, int newVersionNumber)
        {
            _data.Remove(itemToBeSaved);
            _data.Add(newData);
            return true;
        }
        #endregion
    }
}
