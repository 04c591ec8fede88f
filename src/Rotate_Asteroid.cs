/*
 * Applies one random torque at start, taking each axis from GameCore.DirectDecide(-75, 75), and
 * hides the object below DestroyerOfWorlds.minYPos.
 */
using System;
using UnityEngine;

[Serializable]
public class Rotate_Asteroid : MonoBehaviour
{
	
	 void Start () {
		int xSQ = GameCore.DirectDecide(-75, 75);
	 	int ySQ = GameCore.DirectDecide(-75, 75);
	 	int zSQ = GameCore.DirectDecide(-75, 75);
	 	rigidbody.AddRelativeTorque(new Vector3(xSQ, ySQ, zSQ));
	 }

    void  Update (){
        if(transform.position.y < DestroyerOfWorlds.minYPos){
		  	gameObject.SetActiveRecursively(false);
		}
	}
 
}
