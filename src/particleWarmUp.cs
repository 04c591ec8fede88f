/*
 * Fast-forwards the object's particle emitter by 20 seconds of simulation when it starts.
 */
using System;
using UnityEngine;

[Serializable]
public class particleWarmUp : MonoBehaviour
{
	
 	void  Start (){
 		gameObject.particleEmitter.Simulate(20);
 	}
}
