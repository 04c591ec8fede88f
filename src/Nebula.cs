/*
 * Sinks 0.05 units per physics step with its visual held toward the camera. It slows a colliding
 * body once per visit while the orbit state is 0, 2 or 3.
 */
using System;
using UnityEngine;

[Serializable]
public class Nebula : MonoBehaviour
{
	public GameObject targetObj;
	public GameObject cameraObj;
	private int hasSlowed = 0;
	
	void  Awake (){
		cameraObj = Camera.main.gameObject;
	}
	
	void  FixedUpdate (){
		Vector3 cameraPos = cameraObj.transform.position - targetObj.transform.position;
		cameraPos = cameraPos.normalized * 3.5f;
		targetObj.transform.position = cameraPos + transform.position;
		var ty = transform.position.y; //get the object's position on the y
		var temp3 = transform.position;
		ty -= 0.05f;
		temp3.y = ty ;
		transform.position = temp3 ; 
		
		// Below the floor, both this object and its visual are hidden.
		if(transform.position.y < DestroyerOfWorlds.minYPos){
		  	gameObject.SetActiveRecursively(false);
		  	targetObj.SetActiveRecursively(false);
		}	  
	}
	
	void OnTriggerEnter ( Collider pShip  )  {
		if (GameCore.inOrbit == 0 || GameCore.inOrbit == 2 || GameCore.inOrbit == 3){
			pShip.rigidbody.velocity = pShip.rigidbody.velocity / 2.5f;
			// Marks this visit so OnTriggerStay does not divide again until OnTriggerExit clears
			// the flag.
			hasSlowed = 1;
		}
	}
	
	void OnTriggerStay ( Collider pShip  )  {
		if (GameCore.inOrbit == 0 || GameCore.inOrbit == 2 || GameCore.inOrbit == 3){
		if(hasSlowed == 0) {
			pShip.rigidbody.velocity = pShip.rigidbody.velocity / 2.5f;
			hasSlowed = 1;
		}
		}
	}
	
	void OnTriggerExit () {
		hasSlowed = 0;
	}
}
