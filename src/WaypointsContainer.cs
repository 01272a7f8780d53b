/*
 * Steers an object around a looped waypoint list. GetDirection advances the next index when the
 * object comes within radius and returns a level direction to that waypoint. GetFurtherWayPosition
 * stores the index after next, which GetWayVector reads, so it should be called first. Awake hides
 * the path gizmos at run time.
 */
using UnityEngine;

public class WaypointsContainer : MonoBehaviour {

	public bool showPath = true;
	
	public Waypoint[] waypoints;
	
	public float radius = 0.5f;
	
	private Waypoint lastWaypoint;
	
	private int int_nextIndex;
	
	private int int_wayIndex;
	
	private int int_furtherIndex;
	
	private int int_wayLength;
	
	private bool b_isHitRadius;
	
	private Vector3 v3_direction;
	
	private void Awake()
	{
		showPath = false;
		b_isHitRadius = false;
		
		int_wayIndex = 0;
		// GetDirection reads waypoints[1] on its first call, so the list needs at least two
		// entries.
		int_nextIndex = int_wayIndex + 1;
		int_furtherIndex = int_nextIndex + 1;
		
		int_wayLength = waypoints.Length;
		
		v3_direction = Vector3.zero;
	}
	
	public Vector3 GetStartPosition()
	{
		return waypoints[0].transform.position;
	}
	
	public Vector3 GetWayVector(bool isBeindWaypoint)
	{
		int neighbour = 0;
		
		if(!isBeindWaypoint)
		{
			neighbour = int_furtherIndex - 1;
			if(neighbour < 0)
				neighbour = int_wayLength - 1;
		}
		else
		{
			neighbour = int_furtherIndex + 1;
			if(neighbour >= int_wayLength)
				neighbour = 0;
		}
		
		// calculate the vector towards the next waypoint
		Vector3 localTarget = Vector3.zero;
		if(neighbour >= 0 && neighbour < waypoints.Length && int_furtherIndex >= 0 && int_furtherIndex < waypoints.Length)
			localTarget = waypoints[neighbour].transform.position - waypoints[int_furtherIndex].transform.position;
		return localTarget.normalized;
	}
	
	public Vector3 GetFurtherWayPosition()
	{
		int_furtherIndex = 0;
		if(int_nextIndex < int_wayLength - 1)
		{
			int_furtherIndex = int_nextIndex+1;
		}
		else
		{
			int_furtherIndex = 0;
		}
		
		// If the two waypoints' radius spheres overlap, the one after is skipped: with radius 0.5
		// and a gap of 0.8 ≤ 1, further becomes next + 2.
		if(Vector3.Distance(waypoints[int_nextIndex].transform.position, waypoints[int_furtherIndex].transform.position) <= radius*2f)
		{
			if(int_nextIndex < int_wayLength - 2)
			{
				int_furtherIndex = int_nextIndex+2;
			}
			else
			{
				int_furtherIndex = 0;
			}
		}

		return waypoints[int_furtherIndex].transform.position;
	}
	
	public Vector3 GetDirection(Transform myTransform)
	{
		// check hit radius
		if(Vector3.Distance(myTransform.position, waypoints[int_nextIndex].transform.position) <= radius)
		{
			// The flag clears only once the object is outside the current next waypoint's radius,
			// so overlapping radii advance just one waypoint per entry.
			if(!b_isHitRadius)
			{
				b_isHitRadius = true;
				int_wayIndex = int_nextIndex;
				int_nextIndex = (int_nextIndex + 1) % int_wayLength;
			}
		}
		else
		{
			b_isHitRadius = false;
		}
		
		// calculate direction to object focus on only x and y axis
		Vector3 pos = new Vector3(myTransform.position.x, waypoints[int_nextIndex].transform.position.y, myTransform.position.z);
		v3_direction = (waypoints[int_nextIndex].transform.position - pos).normalized;
		return v3_direction;
	}
	
	private void OnDrawGizmos()
	{
		// draw line to each way point
        if (waypoints != null && waypoints.Length > 1 && showPath)
        {
            foreach (Waypoint p in waypoints)
            {
                if (lastWaypoint != null && p != null)
                {
                    Gizmos.color = Color.blue;
                    Gizmos.DrawLine(p.transform.position, lastWaypoint.transform.position);
                }
                // lastWaypoint survives between draws, so later redraws also join the first
                // waypoint to the last, closing the loop.
                lastWaypoint = p;
            }
        }
	}
	
}
