using UnityEngine;
using System;

[Serializable]
public class AcceleratCamera : MonoBehaviour {
	Vector2 lastAccel = Vector2.zero;
	Vector2 startPos = Vector2.zero;
	Vector2 toPos = Vector2.zero;
	public Transform camTarget;
	
	// Attach this to the camera so the views is altered by the accelerometer
	public void Start() {
		startPos = new Vector2 (transform.position.x, transform.position.y);
	}

	// Update is called once per frame
	public void Update () {
		// Example: last x 0.2 and current 0.4 average to 0.3. Scaled by -8, that moves the camera
		// 2.4 the opposite way. y is unscaled.
		toPos = new Vector2 ((lastAccel.x + Input.acceleration.x) / 2, (lastAccel.y + Input.acceleration.y) / 2); // Average the current acceleration measurement with the last one taken so we don't jar the ship
		lastAccel = new Vector2 (Input.acceleration.x, Input.acceleration.y);	// X and Y need to be 0 to 1 fractions. This means that the maximum movement is your arms length left or right.
		
		Vector3 camPos = transform.position;
		camPos.x = (toPos.x * -8) + startPos.x;
		transform.position = camPos;
		camPos = transform.position;
		camPos.y = toPos.y + startPos.y;
		transform.position = camPos;
		// Aiming is reapplied after the move, so the target stays centred.
		transform.LookAt(camTarget);
	}
}
