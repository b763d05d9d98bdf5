/*
 * Keeps the cloud drifting left at 0.1 units per second while preserving its vertical velocity.
 */
using UnityEngine;

public class cloudMovement : MonoBehaviour
{
    float MoveSpeed = -0.1f;

    // Use this for initialization
    void Start()
    {

    }

    void LateUpdate()
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(MoveSpeed, GetComponent<Rigidbody2D>().velocity.y);
    }
}
