using UnityEngine;
using System;

// Script for middle of the road gravity wells
[Serializable]
public class GravWell : MonoBehaviour {
	public float gravMass = 100.0f;
	public int gravConst = 10;	// gravity constant that matters
	public int gravFalloff = 2;	// a setting for making superclose attraction cap out
	public int orbitSpeed = 450;
	public int escapeVel = 25;
	public float orbitDistance = 3.0f;
	private int finalOrbitSpeed;
	private int approachDirection = 1;
	private Vector2 velocity;
	private int hasSpawned;
	public int isOrbitable = 1;
	
	/// <summary>
	/// Runs every physics step the ship stays inside this trigger. GameCore.inOrbit picks the mode:
	/// 0 pulls the ship inward, 1 holds it in orbit, 2 applies nothing.
	/// </summary>
	public void OnTriggerStay (Collider other) {
		if (other.attachedRigidbody) {
			float distanceOther = 0.0f;
			
			distanceOther = Vector3.Distance (transform.position, other.transform.position);
			
			switch (GameCore.inOrbit) {
			case 0:
				if (distanceOther >= orbitDistance) { // If the player is outside of the orbit ring...
					// Move the player along the following vector and direction
					Vector3 vectToPoint = transform.position - other.transform.position;
					// Example: gravConst 10, gravMass 100, ship mass 1, distance 5, falloff 2
					// gives 10*100*1/25 = 40. Here distance is at least orbitDistance, so the
					// divisor stays above zero while orbitDistance is positive.
					float gravForce = gravConst * gravMass * (other.rigidbody.mass) / Mathf.Pow (Vector3.Distance (transform.position, other.transform.position), gravFalloff);
					
					// Distance of the player compared to outer-arc. Should range from max (at the ring outter edge) to 0 (at the planet center.)
					other.rigidbody.AddForce (vectToPoint.normalized * gravForce);
				
				} else if (distanceOther < orbitDistance) { // If the player is inside the orbit ring...
					// The ship becomes a child so that rotating this planet later carries it
					// around.
					other.transform.parent = transform; // Make the player a child of the planet object
					
					// On initial approach sets the orbital direction, starts countdown, marks score start point...
					Vector3 relPoint = other.transform.InverseTransformPoint (transform.position);
					
					// The sign of the planet centre's x in ship space picks the spin direction, so
					// the orbit continues the way the ship came in.
					if (relPoint.x >= 0)
						approachDirection = -1;
					else if (relPoint.x < 0)
						approachDirection = 1;
					
					other.rigidbody.velocity = Vector3.zero; // Reset the player's velocity so it doesn't crazyfly.
					finalOrbitSpeed = orbitSpeed * approachDirection; // Set new orbital speed
					
					GameCore.orbitCenter = gameObject; // Set global to set the current orbit object as the one we hit
					// Example: planet y 250 and scoreStart 50 give (250-50)/10 = 20. Max keeps the
					// score from dropping when a lower planet is caught.
					float scoreDist = transform.position.y - GameCore.scoreStart;
					int intDist = (int)(scoreDist / 10);
					GameCore.score = Mathf.Max (GameCore.score, intDist); // Set the score
					
					GameCore.exitDistance = orbitDistance + 1; // Exit control re-orientation refence point
					// The switch to 1 makes the next step take the orbit branch and stops the
					// capture branch from running again.
					GameCore.inOrbit = 1; // Update this to change orbital mechanics (we're in an orbit now.)
				}
				break;
			
			case 1:
				// Only the well sitting at GameCore.orbitCenter, within 1 unit, drives the orbit.
				// Other wells that overlap the ship do nothing in this state.
				float dOuter = Vector3.Distance (transform.position, GameCore.orbitCenter.transform.position); // Distance of center of planet (as positioned while it moves.)
				
				// If player is close to the planet surface
				if (dOuter <= 1.0f) {
					// Calc the distance the other object is from the center of the planet's new position.
					// This is crazyfun and yields exactly the opposite of what we humans want. Remember that it is the distance of the OUTER ring item from the INNER ring object's center. So it is an uneven number of layers. In human terms, that means we encounter the layer one out on approach, etc.
					float distancePlayer = Vector3.Distance (other.transform.position, GameCore.orbitCenter.transform.position);
					
					// Correct for when the player is too far from the planet
					if (distancePlayer > orbitDistance + 0.2f) {
						// Bumping
						Vector3 otherPos = other.transform.position;
						// Each axis eases toward the planet centre separately with a 0.3 s smooth
						// time. The velocity field carries SmoothDamp state between steps.
						otherPos.y = Mathf.SmoothDamp (other.transform.position.y, GameCore.orbitCenter.transform.position.y, ref velocity.y, 0.3f);
						other.transform.position = otherPos;
						otherPos = other.transform.position;
						otherPos.x = Mathf.SmoothDamp (other.transform.position.x, GameCore.orbitCenter.transform.position.x, ref velocity.x, 0.3f);
						other.transform.position = otherPos;
						
					} else if (distancePlayer < orbitDistance - 0.2f) {  // Correct for when the player is too close to the planet
						// Rescales the local offset onto the ring. This relies on the ship being
						// parented to this planet.
						other.transform.localPosition = other.transform.localPosition.normalized * orbitDistance;
					}
					

						other.transform.parent = transform; // Make the player a child of the planet object
						// Rotating the planet swings its child ship around. Example: 450 degrees
						// per second at a 0.02 s step is 9 degrees.
						transform.Rotate (Vector3.forward * (Time.deltaTime * finalOrbitSpeed)); // Rotate the outer-ring object around
						other.transform.LookAt (transform.position); // Make the player look at the center of the ring (position not rotation. Important!
				
						// Now, of course, the player object is locked to face the center of the ring.
						// In order to force the player to rotate the appropriate way each time, we have to help it.
						// Since player is locked, flip ($$) in the correct way.
						Vector3 setDirectionRot = other.transform.position - transform.position;
				
						// LookAt leaves the roll unset, so a 180 degree roll keeps the ship's up
						// side consistent with the spin direction.
						switch (approachDirection) {
						case 1:
							if (setDirectionRot.x <= 0) // Doobidy do yo!
								other.transform.Rotate (0, 0, 180);
							break;
						
						case -1:
							if (setDirectionRot.x > 0) // Same dude.
								other.transform.Rotate (0, 0, 180);
								break;
						}
				}
				break;
				
			case 2:
				// Don't do shit
				break;
			}
		}
	}
}
