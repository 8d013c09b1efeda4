/*
 * Moves a rocket along a looping list of waypoint GameObjects at 150 units per second, turning
 * toward the current point, and destroys it after 5 seconds. SetWayPoints must be called before
 * the first Update, because Update indexes waypoints directly.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 火箭发射，父系统
/// 存储路径点，沿路径点飞行
/// </summary>
public class MissleParent : MonoBehaviour {

    [HideInInspector]
    public ArrayList waypoints;

    [HideInInspector]
    public int currentWaypoint = 0;

    // Use this for initialization
	void Start () 
    {
        Destroy(gameObject, 5f);
	}

    public void SetWayPoints(ArrayList waypoints, int currentWaypoint)
    {
        this.waypoints = waypoints;
        this.currentWaypoint = currentWaypoint;
    }
	
	// Update is called once per frame
	void Update () 
    {
        // A Lerp factor of 14 times deltaTime turns quickly; at 60 fps the rocket covers about
        // 0.23 of the remaining turn each frame.
        Quaternion look_rotation = Quaternion.LookRotation(((GameObject)waypoints[currentWaypoint]).transform.position - transform.transform.position);
        transform.rotation = Quaternion.Lerp(transform.rotation, look_rotation, Time.deltaTime * 14);
        transform.position += transform.transform.forward * 150 * Time.deltaTime;
        // Within 25 units the target moves to the next point, and after the last point it wraps to
        // 0.
        if (Vector3.Distance(transform.position, ((GameObject)waypoints[currentWaypoint]).transform.position) < 25)
        {
            currentWaypoint++;
            if (currentWaypoint >= waypoints.Count)
            {
                currentWaypoint = 0;
            }
        }
        CheckWayPoint();
	}

    void CheckWayPoint()
    {
        Transform tr = ((GameObject)waypoints[currentWaypoint]).transform;
        // This second check ignores height by taking the waypoint at the rocket's own y, so a
        // point passed above or below still counts within 25 units; one frame can advance by two
        // points.
        Vector3 relativePoint = this.transform.InverseTransformPoint(tr.position.x, this.transform.position.y, tr.position.z);
        if (relativePoint.magnitude < 25)
        {
            // Look towards the next waypoint instead.  
            currentWaypoint++;

            if (currentWaypoint >= waypoints.Count)
            {
                currentWaypoint = 0;
            }
        }
    }
}
