/*
 * Drifts the object by speed each frame. Once an axis gets more than distance from its start
 * position, that axis steps back by distance minus one, so with distance 64 the object steps back
 * 63 units and the scrolling loops.
 */
using UnityEngine;

public class InfiniteScroll : MonoBehaviour {

	public Vector2 speed = new Vector2(1.0f, 1.0f);
	
	public Vector2 distance = new Vector2(64, 64);
	
	private Vector3 _originalPos;
	
	void Start() {
		_originalPos = transform.localPosition;
	}
	
	void Update() {
		Vector3 p = gameObject.transform.localPosition;
		
		p.x += speed.x * Time.deltaTime;
		
		float xl = Mathf.Abs(p.x - _originalPos.x) - distance.x;
		if(xl > 0) {
			p.x -= (distance.x - 1f) * Mathf.Sign(speed.x);
		}
		
		p.y += speed.y * Time.deltaTime;
		
		float yl = Mathf.Abs(p.y - _originalPos.y) - distance.y;
		if(yl > 0) {
			p.y -= (distance.y - 1f) * Mathf.Sign(speed.y);
		}
		
		gameObject.transform.localPosition = p;
	}	
}
