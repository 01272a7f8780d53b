using UnityEngine;

/// <summary>
/// Places its object at its scene position moved by offset.
/// </summary>
public class UIPosition : MonoBehaviour {
	
	public Vector2 offset;
	
	private Vector3 v3_startPos;
	
	void Awake()
	{
		v3_startPos = transform.localPosition;
	}
	
	public void SetPosition()
	{
		transform.localPosition = new Vector3(v3_startPos.x + offset.x, v3_startPos.y + offset.y, v3_startPos.z);
	}
}
