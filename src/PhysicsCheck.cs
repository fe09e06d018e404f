/*
 * Each frame sets isGround when any collider on groundLayer overlaps a circle of radius
 * checkRaduis at the position plus bottomOffset; the editor draws that circle.
 */
using UnityEngine;

public class PhysicsCheck : MonoBehaviour
{
    public float checkRaduis;
    public LayerMask groundLayer;
    public Vector2 bottomOffset;
    public bool isGround;

    void Update()
    {
        Check();
    }

    public void Check()
    {
        isGround = Physics2D.OverlapCircle((Vector2)transform.position + bottomOffset, checkRaduis, groundLayer);
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere((Vector2)transform.position + bottomOffset, checkRaduis);
    }
}
