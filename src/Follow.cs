/*
 * Moves the object around a looping waypoint chain, aiming at child index and easing its rotation
 * toward the point just passed.
 */
using UnityEngine;

public class Follow : MonoBehaviour
{
    public Transform wayPoints;
    private float f;

    public int index = 1;
    public float speed = 8;

    void Update()
    {
        f = Vector3.Distance(transform.position, wayPoints.GetChild(index).position);
        // Within 0.2 it advances, wrapping to 0 after the last child.
        if (f < 0.2f)
        {
            index = (index + 1) % wayPoints.childCount;
            f = Vector3.Distance(transform.position, wayPoints.GetChild(index).position);
        }
        if (index == 0)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, wayPoints.GetChild(wayPoints.childCount-1).rotation, Time.deltaTime * speed / f);
        }
        else
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, wayPoints.GetChild(index - 1).rotation, Time.deltaTime * speed / f);
        }
        // Dividing by f makes each frame cover about deltaTime * speed units, so speed 8 gives 8
        // units per second.
        transform.position = Vector3.Lerp(transform.position, wayPoints.GetChild(index).position, Time.deltaTime * speed / f);
    }
}
