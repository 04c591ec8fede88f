/*
 * On the first trigger entry, creates one copy of spawnEngine 42 units above this object, at x 0
 * and z 1. doneIt blocks any further copies.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class spawnNextSet : MonoBehaviour
{
	public GameObject spawnEngine;
	public int doneIt;

	public spawnNextSet()
	{
	}

	public virtual void OnTriggerEnter()
	{
		if (doneIt == 0)
		{
			Vector3 spawnPos = new Vector3(0f, this.transform.position.y + 42, 1f);
			Instantiate(spawnEngine, spawnPos, Quaternion.identity);
			doneIt = 1;
		}
	}
}
