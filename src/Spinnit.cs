/*
 * Turns the object -180 degrees per second about its local z axis.
 */
using System;
using UnityEngine;

[Serializable]
public class Spinnit : MonoBehaviour
{
	
	void  Update (){
		transform.Rotate (new Vector3 (0, 0, -180) * Time.deltaTime);
	}
}
