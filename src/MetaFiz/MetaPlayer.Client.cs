/*
 * Works out the player's lifestyle from the equipment ids: Tv when any id resolves to equipment of
 * type Tv, otherwise None. Ids that resolve to nothing are skipped, so an empty list gives None.
 */
namespace MetaFiz
{
    public partial class MetaPlayer
    {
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
