using System;
using UnityEngine;

[Serializable]
public class RingExpansion : MonoBehaviour
{
	public Color colorStart = new Color(1,0.5f,0,1);
	public Color colorEnd = new Color(1,0.5f,0,0);
	private Color colorStored = new Color(1,0.5f,0,1);
	private float shockDist = 0.2f;
	public ParticleEmitter haloPart;
	public int pushSpeed = 1500;
	public float pulseDelay = 1;
	private float nextPulse;
	private int isPulsing;
	private float startScale = 0.02f;
	private float startTweak = 0.3f;
	public int endScale = 3;
	
	
	void  Start (){
		// Sets the next time a pulse can happen
		nextPulse = UnityEngine.Random.Range(0, pulseDelay) + Time.time;
		// Sets the start color to the stored color
		colorStored = colorStart;
	}
	
	void  FixedUpdate (){
		
		// Rotates the halo round to face the camera
		transform.LookAt( Camera.main.gameObject.transform,  new Vector3(0,1,0));
		
		//Explosion!
		if(isPulsing == 0 && Time.time > nextPulse){
			isPulsing = 1;
			haloPart.Emit();
		}
		if(isPulsing != 0) {
			// make the effects go outward
			shockDist += 0.04f;
			// Gets the new subtle colour from the shader
			colorStart = renderer.material.GetVector("_TintColor");
			// Changes the colour of the sheath to show it emerging - using lerp to change the colour over the shield's lifetime
			renderer.material.SetVector("_TintColor", Color.Lerp(colorStored, colorEnd, startTweak));
			// Growth is 0.02 per physics step from a reset size of 0.5, so reaching endScale 3
			// takes about 125 steps.
			transform.localScale += new Vector3(startScale, startScale, startScale);
			startTweak += 0.005f;
			if(transform.localScale.x > endScale) {
				// The reset scale is 0.5, not startScale, so only the first pulse grows from the
				// prefab's own scale.
				transform.localScale =  new Vector3(0.5f, 0.5f, 0.5f);
				startScale = 0.02f;
				renderer.material.SetVector("_TintColor", colorStored);
				startTweak = 0.3f;
				nextPulse = Time.time + pulseDelay;
				isPulsing = 0;
				
				shockDist = 0.2f;
		}
		}
	}
	
	void OnTriggerStay ( Collider pushEm  )  {
		// if the item pushing is out side the ring, or the ring is the orbit centre
		if (GameCore.inOrbit == 0 || GameCore.orbitCenter.transform.position == transform.position){
		// Get the distance for later on
		var dist = Vector3.Distance(pushEm.transform.position, transform.position);
		// Set the flag so as not to interrupt the player
		GameCore.inOrbit  = 0;
		// Tone down the speed a little first
		pushEm.rigidbody.velocity = pushEm.rigidbody.velocity / 2;
		// Push it away from the ring
		Vector3 moveDirection = (pushEm.transform.position - transform.position).normalized;
   		pushEm.rigidbody.AddForce(moveDirection * pushSpeed);
		}
	}
}
