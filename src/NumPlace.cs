/*
 * Holds ten digit objects, zero through nine, and hides all of them when the component wakes.
 */
using System;
using UnityEngine;

[Serializable]
public class NumPlace : MonoBehaviour	
{
	public GameObject zeroObject;
	public GameObject oneObject;
	public GameObject twoObject;
	public GameObject threeObject;
	public GameObject fourObject;
	public GameObject fiveObject;
	public GameObject sixObject;
	public GameObject sevenObject;
	public GameObject eightObject;
	public GameObject nineObject;

	public void Awake () 
	{
		// Awake runs before any Start, so no digit appears on the first frame unless other code
		// later activates it.
		zeroObject.active = false;
		oneObject.active = false;
		twoObject.active = false;
		threeObject.active = false;
		fourObject.active = false;
		fiveObject.active = false;
		sixObject.active = false;
		sevenObject.active = false;		
		eightObject.active = false;
		nineObject.active = false;
	}
}
