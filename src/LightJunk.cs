/*
 * Falls like a slowed pickup: each physics step it moves down by a random speed and keeps its
 * visual 3.5 units toward the camera. Touching it plays a sound if enabled, spawns an effect, cuts
 * the colliding body's velocity and hides both objects.
 */
using System;
using UnityEngine;

[Serializable]
public class LightJunk : MonoBehaviour
{
	public ParticleEmitter impactFX;
	public GameObject targetObj;
	public GameObject cameraObj;
	private int hasSlowed = 0;
	private float downSpeed = 3;
	public int hasStarted = 0;
	public AudioClip chinkSound;
	
	
	void  Awake (){
		cameraObj = Camera.main.gameObject;
		downSpeed = UnityEngine.Random.Range (0.05f, 0.15f);
	}
	
	void  FixedUpdate (){
		// The animation setup runs once, on the first physics step rather than in Awake.
		if(hasStarted == 0) { 
			Component anim = targetObj.GetComponentInChildren(typeof(Animation));
			anim.animation["idle"].speed = 0.5f;
			hasStarted = 1;
		}
		Vector3 cameraPos = cameraObj.transform.position - targetObj.transform.position;
		cameraPos = cameraPos.normalized * 3.5f;
		targetObj.transform.position = cameraPos + transform.position;
		var ty = transform.position.y; //get the object's position on the y
		var temp3 = transform.position;
		ty -= downSpeed;
		temp3.y = ty ;
		transform.position = temp3 ; 
		
		if(transform.position.y < DestroyerOfWorlds.minYPos){
		  	gameObject.SetActiveRecursively(false);
		}   
	}
	
	void OnTriggerEnter ( Collider pShip  )  {
		    // Play some noise
		    if(GameCore.soundOn == 1){
		    	pShip.gameObject.audio.PlayOneShot(chinkSound);
		    }
			//Instantiate explosion effect
			Instantiate(impactFX, transform.position, Quaternion.identity);
			
			// Dividing by 1.5 keeps two thirds of the velocity, so 9 units per second becomes 6.
			pShip.rigidbody.velocity = pShip.rigidbody.velocity / 1.5f;
			hasSlowed = 1;
			gameObject.SetActiveRecursively(false);
			targetObj.SetActiveRecursively(false);
	}
	
	void OnTriggerStay ( Collider pShip  )  {
		if (GameCore.inOrbit == 0 || GameCore.inOrbit == 2 || GameCore.inOrbit == 3){
		if(hasSlowed == 0) {
			// This cut is stronger than on entry, keeping 40 percent, and is applied once and only
			// in orbit states 0, 2 and 3.
			pShip.rigidbody.velocity = pShip.rigidbody.velocity / 2.5f;
			hasSlowed = 1;
			gameObject.SetActiveRecursively(false);
			targetObj.SetActiveRecursively(false);
		}
		}
	}
}
