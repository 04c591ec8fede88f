/*
 * Loads the game scene additively in the background. It waits five more seconds after loading,
 * then hides the loading camera.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LoadingScript : MonoBehaviour {
	public GameObject loadCamera;

	public IEnumerator Start() {
		// Asks the hosting page to start its API support object, if one is defined.
		Application.ExternalEval("if(typeof(kongregateUnitySupport) != 'undefined'){" +" kongregateUnitySupport.initAPI('GameCore', 'OnKongregateAPILoaded');" +"};");
		// Additive: Use CoroutineScripting
		AsyncOperation async = Application.LoadLevelAdditiveAsync ("GravityEscape_Game");
		yield return async;
		yield return new WaitForSeconds (5);
		loadCamera.SetActiveRecursively (false);
	}
}
