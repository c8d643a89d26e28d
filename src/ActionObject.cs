/*
 * Declares an empty Unity component that only carries a delegate type taking an ActionObject.
 */
using UnityEngine;

public class ActionObject : MonoBehaviour {
	public delegate void ActionObjectDel(ActionObject ao);
}
