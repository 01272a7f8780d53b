using UnityEngine;

public static class CameraChecking {
	
	/// <summary>
	/// True when the point lies in front of the main camera and inside its view.
	/// </summary>
	public static bool ObjectInView(Vector3 position)
	{
		Vector3 p = Camera.main.WorldToViewportPoint(position);
		return p.z > 0f && p.x >= 0f && p.x <= 1f && p.y >= 0f && p.y <= 1f;
	}
}
