using UnityEngine;
using System;

//Attach this to independent sun object									// drag your player game object

[Serializable]
public class Eclipse : MonoBehaviour
{	
	public GameObject targetObj;
	public GameObject cameraObj;

	// Move to "where the camera is"
	public void Start()
	{
		cameraObj = Camera.main.gameObject;
	}
	
	public void FixedUpdate()										// for physics code, use FixedUpdate instead of Update
	{
		// Keeps this object 3 units from the target along the line toward the camera, so it sits
		// between the two.
		Vector3 tOppCam = cameraObj.transform.position - targetObj.transform.position;
		tOppCam = tOppCam.normalized * 3; 
		transform.position = tOppCam + targetObj.transform.position;
	}
}
