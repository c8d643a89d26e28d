using UnityEngine;

/// <summary>
/// Base of the objects that report an action to their listeners (ButtonAO).
/// </summary>
public class ActionObject : MonoBehaviour
{
	public delegate void ActionObjectDel(ActionObject ao);
}
