/*
 * Drifts an object down each physics step and keeps its visual 3.5 units toward the camera. On
 * trigger contact it spawns an effect, adds one to GameCore.rescueScore and hides itself and the
 * visual.
 */
using System;
using UnityEngine;

[Serializable]
public class EscapePod : MonoBehaviour
{
	public ParticleEmitter impactFX;
	public GameObject targetObj;
	public GameObject cameraObj;
	private int hasSlowed = 0;
	private float downSpeed = 3;
	
	void  Awake (){
		cameraObj = Camera.main.gameObject;
		// Sets the fall per physics step, replacing the initial 3; 0.05 gives 2.5 units per second
		// at a 0.02 s step.
		downSpeed = UnityEngine.Random.Range (0.025f, 0.075f);
		Component anim = targetObj.GetComponentInChildren(typeof(Animation));
		anim.animation["idle"].speed = 0.5f;
	}
	
	void  FixedUpdate (){
		Vector3 cameraPos = cameraObj.transform.position - targetObj.transform.position;
		// The unit direction from visual to camera, times 3.5, puts the visual that far in front
		// of this object.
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
			//Instantiate explosion effect
			Instantiate(impactFX, transform.position, Quaternion.identity);
			// Add the rescue total
			GameCore.rescueScore += 1;
			hasSlowed = 1;
			gameObject.SetActiveRecursively(false);
			targetObj.SetActiveRecursively(false);
	}
	
	void OnTriggerStay ( Collider pShip  )  {
		if (GameCore.inOrbit == 0 || GameCore.inOrbit == 2 || GameCore.inOrbit == 3){
		// Scores only once and only in orbit states 0, 2 or 3, since hasSlowed blocks a repeat.
		if(hasSlowed == 0) {
			GameCore.rescueScore += 1;
			hasSlowed = 1;
			//Instantiate explosion effect
			Instantiate(impactFX, transform.position, Quaternion.identity);
			gameObject.SetActiveRecursively(false);
			targetObj.SetActiveRecursively(false);
		}
		}
	}
}
