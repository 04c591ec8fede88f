using UnityEngine;
using System;

[Serializable]
public class Headlights : MonoBehaviour {			// this is for the rear momentum vector
	public GameObject exitVectorObj;
	private int hasTouched;
	public GUIStyle crapStyle;
	
// Attach this to the "Yaw" object in the player ship, right click the object in the editor
// and you can set whatever you want to click on to turn the light on
		public void OnGUI () {
			// The rect covers the bottom eighth of the screen and is centred (1/6 + 2/3 + 1/6 of
			// the width). RepeatButton is true while held. Nothing here turns the object back off.
			if (GUI.RepeatButton (new Rect(Screen.width / 6, Screen.height / 8 * 7, Screen.width / 1.5f, Screen.height / 8), "", crapStyle))
			{
				exitVectorObj.active = true;
			}
		}
}

[Serializable]
public class IfPlay : MonoBehaviour			// if sound is turned on, plays clip
{
	public void Awake()
	{
		// Checked only at Awake, so turning sound on later does not start this clip.
		if (GameCore.soundOn == 1)
		{
			audio.Play();
		}
	}
}

[Serializable]
public class LookRotation : MonoBehaviour			// makes things turn to actually point at the camera
{
	// Update is called once per frame
	public void Update () 
	{
		transform.LookAt(Camera.main.gameObject.transform);
	}
}
