/*
 * Declares an empty Unity component with no members of its own.
 */
using UnityEngine;

public class AudioSourceWrapper : MonoBehaviour
{
}
