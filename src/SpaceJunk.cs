/*
 * Drifts an obstacle downward at a random per-step speed with its visual kept 3 units toward the
 * camera, and hides it once it is 200 units below the camera. On a physical collision it plays its
 * sound if enabled and spawns an effect at the first contact point.
 */
using System;
using UnityEngine;

[Serializable]
public class SpaceJunk : MonoBehaviour
{
	
	public GameObject targetObj;
	public GameObject cameraObj;
	public int hasStarted = 0;
	private float downSpeed = 3;
	public ParticleEmitter impactFX;
	
	void  Awake (){
		downSpeed = UnityEngine.Random.Range (0.05f,0.15f);
	}
	
	void  FixedUpdate (){
		if(hasStarted == 0) { 
			// The camera is fetched on the first step, just before the follow code below needs it.
			cameraObj = Camera.main.gameObject;
			Component anim = targetObj.GetComponentInChildren(typeof(Animation));
			anim.animation["idle"].speed = 0.5f;
			hasStarted = 1;
		}
		Vector3 cameraPos = cameraObj.transform.position - targetObj.transform.position;
		cameraPos = cameraPos.normalized * 3;
		targetObj.transform.position = cameraPos + transform.position;
		var ty = transform.position.y; //get the object's position on the y
		var temp3 = transform.position;
		ty -= downSpeed;
		temp3.y = ty ;
		transform.position = temp3 ; 
	
		if(transform.position.y < cameraObj.transform.position.y-200){
		  	gameObject.SetActiveRecursively(false);
		}
			
	}
	
	void OnCollisionEnter ( Collision collision  )  {
		// Add ambient sound here
		if(GameCore.soundOn == 1){
			audio.Play();
		}
		ContactPoint contact  = collision.contacts[0];
		Vector3 contactPoint = contact.point;
		Instantiate(impactFX, contactPoint, Quaternion.identity);
	}
}
