/*
 * Scrolls a mesh's texture sideways and keeps the offset in Constants.f_lastMovement, so a newly
 * loaded background resumes where the last one stopped.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class AutoMovingBackground : MonoBehaviour {
	
	private bool b_isMoving;
	
	public float scrollSpeed = 0.005f;
	
	void Awake() {
		renderer.material.mainTextureOffset = new Vector2(Constants.f_lastMovement, 0f);
	}
			
	
	void MovingBackground() {
		Constants.f_lastMovement = renderer.material.mainTextureOffset.x + scrollSpeed;
		renderer.material.mainTextureOffset = new Vector2(Constants.f_lastMovement, 0f);
	}
	
	public void StopMoving() {
		CancelInvoke();
		b_isMoving = false;
	}
	
	public void StartMoving() {
		CancelInvoke();
		b_isMoving = true;
		
		renderer.material.mainTextureOffset = new Vector2(Constants.f_lastMovement, 0f);
		// After one second, adds scrollSpeed every 0.05 s; the default 0.005 gives 0.1 per second,
		// and CancelInvoke above prevents double scheduling.
		InvokeRepeating("MovingBackground", 1f, .05f);
	}
	
	public bool isMoving {
        get {
            return b_isMoving;
        }
    }
}
