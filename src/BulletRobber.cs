/*
 * Moves its object every frame at Direction, in units per second.
 */
using UnityEngine;

public class BulletRobber : MonoBehaviour
{
    public Vector3 Direction;

    void Update()
    {
        transform.position += Direction * Time.deltaTime;
    }
}
