/*
 * Component whose only method, Main, has an empty body.
 */
using UnityEngine;

[System.Serializable]
public class Scrap : MonoBehaviour {
	
	public virtual void Main() {
	}
}
