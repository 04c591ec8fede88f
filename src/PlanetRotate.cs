/*
 * Spins the object about its local z axis in degrees per second, at a rate set once by
 * GameCore.DirectDecide(15, 25).
 */
using System;
using UnityEngine;

[Serializable]
public class PlanetRotate : MonoBehaviour
{
	public int directionRot = 3;
	
// Set planet rotation direction
	public void Awake ()
	{
		directionRot = GameCore.DirectDecide (15, 25);
	}
	
// Update stuff
	public void Update ()
	{
		transform.Rotate (Vector3.forward * directionRot * Time.deltaTime);
	}
}
