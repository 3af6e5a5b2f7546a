/*
 * Moves its rigidbody rightward at `speed` each physics step and leaves its vertical velocity
 * unchanged.
 */
using UnityEngine;

public class CameraVelocity : MonoBehaviour {
	
	public float speed = 12f;

	void FixedUpdate () {
	
		rigidbody2D.velocity = new Vector2(speed, rigidbody2D.velocity.y);
}
}
