/*
 * Raises this object by 0.2 units on every physics step, so its climb speed follows the fixed
 * timestep rather than the frame rate.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FixedCameraMove : MonoBehaviour
{
	public FixedCameraMove()
	{
	}

	public virtual void FixedUpdate()
	{
		float newY = this.transform.position.y + 0.2f;
		Vector3 position = this.transform.position;
		position.y = newY;
		this.transform.position = position;
	}

	public virtual void Garg()
	{
		Debug.Log("Shit");
	}
}
