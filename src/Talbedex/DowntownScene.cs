/*
 * Downtown scene singleton. It gives the scene prefab name under SceneBase.kPathPrefix and a TV
 * prefab path, and its Init only runs the base setup.
 */
namespace Talbedex
{
    public class DowntownScene : SceneBaseSingleton<DowntownScene>
    {
        public override string PrefabPath
        {
            get
            {
                return @"SceneDowntown";
            }
        }

        public override string TvPrefabPath
        {
            get
            {
                return @"Prefabs/Game/Equipment/TV/TV02";
            }
        }

        public override void Init()
        {
            base.Init();
        }
    }
}
