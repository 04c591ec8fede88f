/*
 * Gives the object a random starting orientation and a spin about the world z axis, and hides it
 * once it falls below DestroyerOfWorlds.minYPos.
 */
using System;
using UnityEngine;

[Serializable]
public class Rotate_2001 : MonoBehaviour
{
	public float xRotate;
	public float yRotate;
	public float zRotate;
	
	 void Start () {
	 	xRotate = GameCore.DirectDecide(-180, 180);
		yRotate = GameCore.DirectDecide(-180, 180);
		zRotate = GameCore.DirectDecide(-180, 180);
		transform.Rotate(new Vector3(xRotate, yRotate, zRotate));
		rigidbody.angularVelocity = Vector3.forward * 100;
	 }

    void  Update (){
        if(transform.position.y < DestroyerOfWorlds.minYPos){
		  	gameObject.SetActiveRecursively(false);
		}
	}
}
