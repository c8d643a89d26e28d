using UnityEngine;

/// <summary>
/// The playing music track that Audio.PlayMusic hands back (FizMain.music).
/// </summary>
public class AudioSourceWrapper : MonoBehaviour
{
}
