// Replacement of the waypoint-path asset's mover (not served by any registry): moves its object
// toward waypoints[currentPoint] at speed unless paused; on arrival it sends message (set in the
// scene, e.g. "CheckAction" for robbers) to its GameObject, then goes on to the next point, wrapping.
using UnityEngine;

public class hoMove : MonoBehaviour
{
    public PathManager pathContainer;
    public int currentPoint;
    public float speed;
    public string message;
    bool paused;

    public void Pause()
    {
        paused = true;
    }

    public void Resume()
    {
        paused = false;
    }

    public void ChangeSpeed(float value)
    {
        speed = value;
    }

    void Update()
    {
        if (paused)
        {
            return;
        }
        Vector3 target = pathContainer.waypoints[currentPoint].position;
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (transform.position == target)
        {
            if (!string.IsNullOrEmpty(message))
            {
                gameObject.SendMessage(message);
            }
            currentPoint = (currentPoint + 1) % pathContainer.waypoints.Length;
        }
    }
}
