using UnityEngine;

/// <summary>
/// A button of RecipeMenu's prefab.
/// </summary>
public class SelectableButton : MonoBehaviour
{
}
