using UnityEngine;

/// <summary>
/// Set on each scene prefab: where new staff enter and where mice come and go.
/// </summary>
public class SceneInfo : MonoBehaviour
{
	public CharacterPathNode characterSpawnLocationNode;
	public CharacterPathNode[] mouseSpawnLocationNodes = new CharacterPathNode[0];
}
