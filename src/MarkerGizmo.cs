/*
 * Draws a green wireframe sphere gizmo of radius size, under the object's local-to-world matrix.
 */
using UnityEngine;

public class MarkerGizmo : MonoBehaviour
{
    public float size = 100;

    void OnDrawGizmos()
    {
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, size);
    }
}
