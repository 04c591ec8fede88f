using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SpaceMine : MonoBehaviour
{
	public GameObject targetObj;
	public GameObject cameraObj;
	
	private int hasStarted = 0;
	
	private int isChasing = 0;
	public AudioClip explodeSound;
	public ParticleEmitter explodParticle;
	public ParticleEmitter ringBlast;
	
	public Transform explodeCore;
	
	public float outSpeed = 1500;
	public float pulseDelay = 3;
	
	public ParticleEmitter ringParticle;
	private float nextPulse;
	private float storedDelay;
	public float minDelay = 0.1f;
	
	public Transform playerShip;
	
	
	void  Awake (){
		// Sets the next time a pulse can happen
		storedDelay = pulseDelay;
		
		GameObject trackedObject = GameObject.FindWithTag("Player");
		playerShip = trackedObject.transform;
		
		// nextPulse is still 0 here, so the first pulse comes between 0 and pulseDelay seconds
		// after spawn.
		nextPulse = UnityEngine.Random.Range(nextPulse, pulseDelay) + Time.time;
		
		cameraObj = Camera.main.gameObject;
		Component anim = targetObj.GetComponentInChildren(typeof(Animation));
		anim.animation["idle"].speed = 0.5f;
	}
	
	void  FixedUpdate (){
		var targetState = true;
		// Pulses and movement stop once targetObj is deactivated by BlowUp, but the fall-off check
		// below still runs.
		if(targetObj.active == targetState){
			// Makes the object act a little bit alive
			if(Time.time > nextPulse){
				ringParticle.Emit();
				// Checks the settings to see if sounds can be played
				if(GameCore.soundOn != 0){
					// The sound starts half a second after the ring particles are emitted.
					StartCoroutine(PlayItLater());
				}
				nextPulse = Time.time + pulseDelay;
			}
			Vector3 cameraPos = cameraObj.transform.position - targetObj.transform.position;
			cameraPos = cameraPos.normalized * 3;
			targetObj.transform.position = cameraPos + transform.position;
			// explodeCore follows the visual child, so blasts appear where the mine is drawn.
			explodeCore.position = cameraPos + transform.position;
			// Stops it moving when the player is chasing
			if(isChasing == 0){
				var ty = transform.position.y; //get the object's position on the y
				var temp3 = transform.position;
				ty -= 0.05f;
				temp3.y = ty ;
				transform.position = temp3 ; 
			}
		}
		if(transform.position.y < DestroyerOfWorlds.minYPos){
		  	gameObject.SetActiveRecursively(false);
		}
	}
	
	void OnTriggerStay ( Collider pShip  )  {
		var targetState = true;
		// Stops it blowing up split seconds after being destoyed...i.e. the colider still ticks over
		isChasing = 1;
		if(targetObj.active == targetState){
		switch (GameCore.inOrbit){
			case 0:
				// If its not already the chasing thing, chase it forever and ever...*somewhat* very very hungry
				if(Vector3.Distance(transform.position, pShip.transform.position) > 1){
					// Added a draw effect to the mine
					
					// Suck in
					Vector3 moveDirection = (transform.position - pShip.transform.position).normalized;
					// The mine steps a quarter unit toward the ship each trigger tick until it is
					// within 1 unit.
					transform.position = transform.position - (moveDirection / 4);
				} else {
					BlowUp(pShip);
				}
				break;
			case 1:
				// Check if its in collision range with the planet surface or with the core...check for the core first
				if(Vector3.Distance(transform.position, GameCore.orbitCenter.transform.position) > 0.5f){
					// Now check for ages for blow up...
					Vector3 planetDir = (transform.position - GameCore.orbitCenter.transform.position).normalized;
					transform.position = transform.position - (planetDir / 4);
				} else {
					BlowUp(pShip);	
				}
				break;
			case 2:
				// If its not already the chasing thing, chase it forever and ever...*somewhat* very very hungry
				if(Vector3.Distance(transform.position, pShip.transform.position) > 1){
					// Added a draw effect to the mine
					
					// Suck in
					Vector3 chaseDirection = (transform.position - pShip.transform.position).normalized;
					transform.position = transform.position - (chaseDirection / 4);
				} else {
					BlowUp(pShip);
				}
				break;
			case 3:	
				// Nothing, tarkusss in the void
				break;
		}
	}
	}
	
	void OnTriggerExit () {
		// Stops the issue of the collider still being active once the object is destroyed, for some reason
		isChasing = 0;
	}
	
	void BlowUp ( Collider pShip )  {
		switch (GameCore.inOrbit){
			case 0:
				explodParticle.Emit();
				ringBlast.Emit();
				Vector3 moveDirection = (pShip.transform.position - transform.position);
				pShip.rigidbody.velocity = Vector3.zero;
		   		pShip.rigidbody.AddForce( moveDirection.normalized * outSpeed );
				targetObj.gameObject.SetActiveRecursively(false);
				break;
			case 1:
				explodParticle.Emit();
				ringBlast.Emit();
				// Destroy the object
				targetObj.gameObject.SetActiveRecursively(false);
				
				// inOrbit becomes 3 before BlowMe is called, so later trigger ticks fall into the
				// idle case.
				GameCore.inOrbit = 3;
			
				GravitySuicide script = null;
				// The GravitySuicide component is looked up on the parent of the orbit centre.
				script = ( GameCore.orbitCenter.transform.parent).GetComponent("GravitySuicide") as GravitySuicide;
				
				script.BlowMe();
				if(GameCore.soundOn == 1){     
					 audio.PlayOneShot ( explodeSound );
				}
				break;
			case 2:
				explodParticle.Emit();
				ringBlast.Emit();
				Vector3 toplanet = (transform.position - pShip.transform.position);
				Vector3 planetDir = (pShip.transform.position - GameCore.orbitCenter.transform.position);
				// The push direction is halfway between the ship-to-mine and planet-to-ship
				// vectors.
				moveDirection = Vector3.Lerp(toplanet, planetDir, 0.5f);
				
				pShip.rigidbody.velocity = Vector3.zero;
		   		pShip.rigidbody.AddForce( moveDirection.normalized * outSpeed);
				targetObj.gameObject.SetActiveRecursively(false);
				
				break;
			case 3:
				explodParticle.Emit();
				ringBlast.Emit();
				
				moveDirection = (pShip.transform.position - transform.position);
				// In state 3 velocity is only halved, whereas states 0 and 2 zero it before
				// pushing.
				pShip.rigidbody.velocity = pShip.rigidbody.velocity / 2;
				pShip.rigidbody.AddForce( moveDirection.normalized * outSpeed);
				targetObj.gameObject.SetActiveRecursively(false);
				break;
		}
	}
	
	void DistanceDelay ( Vector3 source, Vector3 dest )  {
		// At exactly 10 units, none of the three checks matches and pulseDelay keeps its value.
		if(Vector3.Distance(source, dest) > 10){
			pulseDelay = storedDelay;
		}
		if(Vector3.Distance(source, dest) < 10){
			pulseDelay = storedDelay / 2;
		}
		// Under 3 units this runs after the under-10 check, so the quarter delay wins.
		if(Vector3.Distance(source, dest) < 3){
			pulseDelay = storedDelay / 4;
		}
	}
	
	IEnumerator PlayItLater () {
	yield return new WaitForSeconds ( 0.5f );
		audio.Play();
	}
}
