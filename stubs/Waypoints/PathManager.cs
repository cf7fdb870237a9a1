// Replacement of the waypoint-path asset that the characters use (not served by any registry):
// a path is its waypoints, in order.
using UnityEngine;

public class PathManager : MonoBehaviour
{
    public Transform[] waypoints;
}
