using UnityEngine;

public class Float : MonoBehaviour {
	public float duration;
	public Vector3 distancePerSecond = new Vector3(0f, 5f, 0f);
	private float _accumulation;
	
	public Talbedex.FloatingText floatingText;
	
	public bool floatEnabled = false;
	
	void Start() {
		if(!floatEnabled) {
			NGUITools.SetActive(gameObject, false);
		}
	}
		
	void Update() {
		//Check GameClockEnabled
		if (!FizMain.Instance.GameClockEnabled) {
			return;
		}
		
		// hide game object if float is disabled
		if(!floatEnabled) {
			NGUITools.SetActive(gameObject, false);
			return;
		}
		
		// increment the accumulation variable
		_accumulation += Time.deltaTime;
		
		transform.Translate(distancePerSecond * Time.deltaTime);
		
		if(_accumulation < duration * 0.75f)
		{
			floatingText.Alpha = 1;
		}
		else
		{
			// Fades over the final quarter of the duration: with duration 2, alpha stays 1 until
			// 1.5 seconds, then falls linearly to 0 at 2.
			float alpha = (_accumulation - (duration * 0.75f)) / (duration * 0.25f);
			floatingText.Alpha = 1 - alpha;
		}
		
		// check if we've exceeded the duration, sending back the callback
		// and resetting the accumulation
		if(_accumulation >= duration) {
			if(floatingText != null) {
				floatingText.OnFloatFinished();
			}
			// Restarting the count repeats the float and fade cycle on later frames.
			_accumulation = 0;
		}
	}
	
}
