/*
 * Plays the configured sound effect through the shared Audio instance whenever OnClick is
 * received.
 */
using UnityEngine;
using Talbedex;

public class BXBUIButtonSound : MonoBehaviour {
	public string 	sfxName 		= "tick";
	public float 	pitchBase 		= 1.0f;
	public float 	pitchVariation 	= 0.0f;
	public bool 	loop 			= false;
	void OnClick () 
	{
		Audio.Instance.PlaySfx(sfxName, pitchBase, pitchVariation, loop);
	}
}
