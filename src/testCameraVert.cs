/*
 * Raises this object by 0.1 units every rendered frame, so its speed depends on the frame rate.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class testCameraVert : MonoBehaviour
{
	public testCameraVert()
	{
	}

	public virtual void Update()
	{
		float newY = this.transform.position.y + 0.1f;
		Vector3 position = this.transform.position;
		position.y = newY;
		this.transform.position = position;
	}
}
