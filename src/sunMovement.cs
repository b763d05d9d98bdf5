/*
 * Moves its object right at a constant 0.1 units per second and keeps the vertical velocity it
 * already has.
 */
using UnityEngine;

public class sunMovement : MonoBehaviour
{
    private float MoveSpeed = 0.1f;

    void LateUpdate()
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(MoveSpeed, GetComponent<Rigidbody2D>().velocity.y);
    }
}
