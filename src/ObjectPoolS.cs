using UnityEngine;
using System;

[Serializable]
public class ObjectPoolS : MonoBehaviour {
	public GameObject[] objPool;
	
	
// This just instantiates a big pooled array of inactive objects
	public void Awake () {
		for (int i = 0; i < objPool.Length; i++) {
			// Each prefab slot is replaced by an inactive clone at the pool's position. After
			// Awake, entries are scene instances.
			objPool[i] = Instantiate (objPool[i], transform.position, Quaternion.identity) as GameObject;
			objPool[i].SetActiveRecursively (false);
		}
	}
}
