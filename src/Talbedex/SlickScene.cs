/*
 * Scene singleton that points its prefab and TV prefab paths at the Slick assets; Init only calls
 * the base.
 */
using MetaFiz;

namespace Talbedex
{
	/// <summary>
	/// Manages the Slick Scene
	/// </summary>
	public class SlickScene : SceneBaseSingleton<SlickScene>
	{
		public override string PrefabPath { get { return("SceneSlick"); } }
		public override string TvPrefabPath { get { return("Prefabs/Game/Equipment/TV/TV03"); } }
		
		public override void Init()
		{
			base.Init();
		}
	}
}
