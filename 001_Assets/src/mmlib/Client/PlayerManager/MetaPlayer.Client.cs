namespace MetaFiz
{
    /// <summary>
    /// The client side of MetaPlayer (003_core holds the saved part).
    /// </summary>
    public partial class MetaPlayer
    {
        /// <summary>
        /// Whether a Lifestyle equipment is in use.
        /// </summary>
        public LifestyleType LifestyleType
        {
            get
            {
                foreach (int id in equipment)
                {
                    MetaEquipment e = MetaEquipmentManager.Instance.Get(id);
                    if (e != null && e.type == EWorkStation.Tv)
                    {
                        return LifestyleType.Tv;
                    }
                }
                return LifestyleType.None;
            }
        }
    }
}
