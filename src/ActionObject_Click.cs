/*
 * Forwards each OnClick to any onClick subscribers, passing this object.
 */
using MetaFiz;
using UnityEngine;


public class ButtonAO : ActionObject {
	public event ActionObject.ActionObjectDel onClick;

	void OnClick () {
		if (onClick != null) {
			onClick (this);			
		}
	}
}
