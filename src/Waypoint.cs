/*
 * In the editor, draws a green wire sphere of the parent WaypointsContainer's radius around this
 * waypoint while the container's showPath is on. The parent must have that component.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour {

	private float f_radius;
	
	private bool b_showGizmos;
	
	private void OnDrawGizmos()
	{
		// get parent
		b_showGizmos = transform.parent.GetComponent<WaypointsContainer>().showPath;
		
		// draw circle
		if(b_showGizmos)
		{
			f_radius = transform.parent.GetComponent<WaypointsContainer>().radius;
			Gizmos.color = Color.green;
			Gizmos.DrawWireSphere(transform.position, f_radius);
		}
	}
	
}
