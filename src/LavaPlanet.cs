using UnityEngine;
using System;

// Script for middle of the road gravity wells
[Serializable]
public class LavaPlanet : MonoBehaviour {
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
	public Color colorStart = new Color(1.0f, 0.5f, 0.0f, 1.0f);
	public Color colorEnd = new Color (1.0f, 0.5f, 0.0f, 0.0f);
	public AudioClip explodeSound;
	private Color colorStored = new Color(1.0f, 0.5f, 0.0f, 1.0f);
	private float shockDist = 0.2f;
	public ParticleEmitter haloPart;
	public int pushSpeed = 1500;
	public Transform ringBlast;
	public GameObject[] planetPieces;
	public float pulseDelay = 1.0f;
	private float nextPulse = 0.0f;
	private int isPulsing = 0;
	private float startScale = 0.08f;
	private float startTweak = 0.08f;
	public int endScale = 3;
	public int directionRot = 3;
	public Transform planMesh;
	public int isExploding;

	// On Init callback
	public void Start () { 
		// The ring tint starts at colorStart, and FixedUpdate fades it from there.
		ringBlast.renderer.material.SetVector("_TintColor", colorStart);
		
		// Integer Range(0, 2) returns 0 or 1, which picks the spin sign.
		int randomRot = UnityEngine.Random.Range (0, 2);
		switch (randomRot) {
		case 0:
			directionRot = UnityEngine.Random.Range (-15, -25);
			break;
		case 1:
			directionRot = UnityEngine.Random.Range (15, 25);
			break; 
		}
	}
	// Handle the universal ship rotation and movement
	public void FixedUpdate() {
		// isExploding: 0 is idle spin, 1 is a growing shock ring, 2 is after the ring. Once
		// ShatterP1 passes 70%, the flag guards against starting ShatterP2 twice.
		if (planMesh.animation["ShatterP1"].normalizedTime > 0.7f && isExploding == 0) {
			planMesh.animation.Blend ("ShatterP2");
			isExploding = 1;
			haloPart.Emit ();
			audio.Stop ();
		
			if (GameCore.soundOn != 0)
				audio.PlayOneShot (explodeSound);
		}
		
		// Past half of ShatterP2, both clips and the tint reset and everything deactivates, so a
		// reused planet starts fresh.
		if (planMesh.animation["ShatterP2"].normalizedTime > 0.5f) {
			isExploding = 0;
			planMesh.animation["ShatterP1"].normalizedTime = 0.0f;
			planMesh.animation["ShatterP2"].normalizedTime = 0.0f;
			planMesh.animation.Blend ("idle");
			planMesh.gameObject.SetActiveRecursively (false);
			ringBlast.gameObject.SetActiveRecursively (false);
			ringBlast.renderer.material.SetVector("_TintColor", colorStored);
			gameObject.SetActiveRecursively (false);
			isExploding = 0;
		}
		
		switch (isExploding) {
		case 0:
			// Just twirl on menu
			planMesh.Rotate (Vector3.up * directionRot * Time.deltaTime);
			// Called on every idle step while sound is off, which keeps the loop silenced.
			if (GameCore.soundOn == 0) {
				TurnOff ();
			}
			break;
		
		case 1:
			// Explode and stuff
			ringBlast.LookAt (Camera.main.gameObject.transform, new Vector3(0, 1, 0));
			// The shock radius grows 0.2 per fixed step, and OnTriggerStay pushes the ship while
			// it is within that radius.
			shockDist += 0.2f;
			colorStart = ringBlast.renderer.material.GetVector ("_TintColor");
			// A Lerp of 0.08 per step moves the tint 8% of the remaining way toward colorEnd,
			// whose alpha is 0.
			ringBlast.renderer.material.SetVector ("_TintColor", Color.Lerp (colorStart, colorEnd, startTweak));
			// Scale grows 0.08 per step, so going from 0.2 past endScale 3 takes about 36 steps.
			ringBlast.localScale = ringBlast.localScale + new Vector3 (startScale, startScale, startScale);
			if (ringBlast.localScale.x > endScale) {
				// These values reset for the next pulse, and isExploding 2 stops the growth.
				ringBlast.localScale = new Vector3 (0.2f, 0.2f , 0.2f);
				startScale = 0.08f;
				nextPulse = Time.time + pulseDelay;
				isPulsing = 0;
				shockDist = 0.2f;
				isExploding = 2;
			}
			break;
		}
	}
	
// Gravity implimented	
	public void OnTriggerStay (Collider other) {
		if (other.attachedRigidbody) {
			float distanceOther = 0.0f;
			
			distanceOther = Vector3.Distance (transform.position, other.transform.position);
			
			// Implement the shockwave push first
			if (distanceOther <= shockDist) {
				// Only a free ship, or one orbiting this planet (matched by position), is pushed.
				// Its velocity is cut to a third, then a pushSpeed force is applied outward, and
				// inOrbit 2 blocks capture.
				if (GameCore.inOrbit == 0 || GameCore.orbitCenter.transform.position == transform.position) {
					GameCore.inOrbit = 2;
					other.rigidbody.velocity = other.rigidbody.velocity / 3;
					Vector3 thisPos = other.transform.position - transform.position;
					thisPos = thisPos.normalized;
					other.rigidbody.AddForce (thisPos * pushSpeed);
				}
			}
			
			switch (GameCore.inOrbit) {
			case 0:
				if (distanceOther >= orbitDistance) { // If the player is outside of the orbit ring...
					// Move the player along the following vector and direction
					Vector3 vectToPoint = transform.position - other.transform.position;
					float gravForce = gravConst * gravMass * (other.rigidbody.mass) / Mathf.Pow (Vector3.Distance (transform.position, other.transform.position), gravFalloff);
					
					// Distance of the player compared to outer-arc. Should range from max (at the ring outter edge) to 0 (at the planet center.)
					other.rigidbody.AddForce (vectToPoint.normalized * gravForce);
				
				} else if (distanceOther < orbitDistance && isExploding == 0) { // If the player is inside the orbit ring...
					other.transform.parent = transform; // Make the player a child of the planet object
					
					// On initial approach sets the orbital direction, starts countdown, marks score start point...
					Vector3 relPoint = other.transform.InverseTransformPoint (transform.position);
					
					if (relPoint.x >= 0)
						approachDirection = -1;
					else if (relPoint.x < 0)
						approachDirection = 1;
					
					other.rigidbody.velocity = Vector3.zero; // Reset the player's velocity so it doesn't crazyfly.
					finalOrbitSpeed = orbitSpeed * approachDirection; // Set new orbital speed
					
					GameCore.orbitCenter = gameObject; // Set global to set the current orbit object as the one we hit
					float scoreDist = transform.position.y - GameCore.scoreStart;
					int intDist = (int)(scoreDist / 10);
					GameCore.score = Mathf.Max (GameCore.score, intDist); // Set the score
					
					GameCore.exitDistance = orbitDistance + 1; // Exit control re-orientation refence point
					GameCore.inOrbit = 1; // Update this to change orbital mechanics (we're in an orbit now.)
				}
				break;
			
			case 1:
				float dMid = Vector3.Distance (transform.position, GameCore.orbitCenter.transform.position); // Distance of center of planet (as positioned while it moves.)
				if (dMid <= 1.0f) {
					// Being orbited starts ShatterP1, which FixedUpdate later turns into the
					// explosion.
					planMesh.animation.Blend ("ShatterP1");
				
					// Calc the distance the other object is from the center of the planet's new position.
					// This is crazyfun and yields exactly the opposite of what we humans want. Remember that it is the distance of the OUTER ring item from the INNER ring object's center. So it is an uneven number of layers. In human terms, that means we encounter the layer one out on approach, etc.
					float distancePlayer = Vector3.Distance (other.transform.position, GameCore.orbitCenter.transform.position);
					
					// Correct for when the player is too far from the planet
					if (distancePlayer > orbitDistance + 0.2f) {
						// Bumping
						Vector3 otherPos = other.transform.position;
						otherPos.y = Mathf.SmoothDamp (other.transform.position.y, GameCore.orbitCenter.transform.position.y, ref velocity.y, 0.3f);
						other.transform.position = otherPos;
						otherPos = other.transform.position;
						otherPos.x = Mathf.SmoothDamp (other.transform.position.x, GameCore.orbitCenter.transform.position.x, ref velocity.x, 0.3f);
						other.transform.position = otherPos;
						
					} else if (distancePlayer < orbitDistance - 0.2f) {  // Correct for when the player is too close to the planet
						other.transform.localPosition = other.transform.localPosition.normalized * orbitDistance;
					}
					

						other.transform.parent = transform; // Make the player a child of the planet object
						transform.Rotate (Vector3.forward * (Time.deltaTime * finalOrbitSpeed)); // Rotate the outer-ring object around
						other.transform.LookAt (transform.position); // Make the player look at the center of the ring (position not rotation. Important!
				
						// Now, of course, the player object is locked to face the center of the ring.
						// In order to force the player to rotate the appropriate way each time, we have to help it.
						// Since player is locked, flip in the correct way.
						Vector3 setDirectionRot = other.transform.position - transform.position;
				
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
	
// Reset Me to explode again...
	public void ResetMe() {
		// Only clears the flag. Animation and tint were already reset when the planet deactivated.
		isExploding = 0;
	}

// Let's turn off the audio when Sound is off ... 
	public void TurnOn () {
		audio.Play ();
	}
	
	public void TurnOff () {
		audio.Stop ();
	}
}
