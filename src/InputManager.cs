/*
 * Holds the horizontal steering value that CarController writes and reads each physics step.
 */
using UnityEngine;

public class InputManager
{
	private float f_horizontalMove;
	
	///////////////////////// PROPERTIES //////////////////////////
	public float moveHorizontal
	{
		get
		{
			return f_horizontalMove;
		}
		set
		{
			f_horizontalMove = value ;
		}
	}
}
