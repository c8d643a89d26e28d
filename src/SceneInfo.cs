/*
 * Scene component holding the character spawn node and mouse spawn nodes.
 */
using UnityEngine;

public class SceneInfo : MonoBehaviour
{
    public CharacterPathNode characterSpawnLocationNode;
    public CharacterPathNode[] mouseSpawnLocationNodes = new CharacterPathNode[0];
}
