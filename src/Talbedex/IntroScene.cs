/*
 * Intro scene singleton. It names the SceneIntro prefab and uses the TV02 prefab path, as Downtown
 * does; its Init only runs the base setup.
 */
namespace Talbedex
{
    public class IntroScene : SceneBaseSingleton<IntroScene>
    {
        #region Overrides of SceneBase

        public override string PrefabPath
        {
            get
            {
                return @"SceneIntro";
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
        #endregion
    }
}
