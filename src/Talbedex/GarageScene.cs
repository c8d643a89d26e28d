/*
 * Garage scene singleton. It names the SceneGarage prefab and the TV01 prefab path, and its Init
 * only runs the base setup.
 */
namespace Talbedex
{
    public class GarageScene : SceneBaseSingleton<GarageScene>
    {
        #region Overrides of SceneBase

        public override string PrefabPath
        {
            get
            {
                return @"SceneGarage";
            }
        }

        public override string TvPrefabPath
        {
            get
            {
                return @"Prefabs/Game/Equipment/TV/TV01";
            }
        }

        public override void Init()
        {
            base.Init();
        }
        #endregion
    }
}
