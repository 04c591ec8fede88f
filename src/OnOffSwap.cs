/*
 * Each frame, places the sound and music toggle objects to match GameCore.soundOn and
 * GameCore.musicOn. The object named for the current state goes to local x 3, and its counterpart
 * goes to x 8.
 */
using System;
using UnityEngine;

[Serializable]
public class OnOffSwap : MonoBehaviour
{
	public GameObject musicOn;
	public GameObject musicOff;
	public GameObject soundOn;
	public GameObject soundOff;

	public void Update () {
		// Only local x changes; y and z are written back unchanged. A value other than 0 or 1
		// leaves both objects where they already are.
		switch (GameCore.soundOn) {
		case 0:
			var posOn = 8;
			var newPros = soundOn.transform.localPosition;
			newPros.x = posOn;
			soundOn.transform.localPosition = newPros;
			
			var posOff = 3;
			var newPros2 = soundOff.transform.localPosition;
			newPros2.x = posOff;
			soundOff.transform.localPosition = newPros2;
			break;
		
		case 1:
			var posOnD = 3;
			var newProsD = soundOn.transform.localPosition;
			newProsD.x = posOnD;
			soundOn.transform.localPosition = newProsD;
			
			var posOffD = 8;
			var newProsD2 = soundOff.transform.localPosition;
			newProsD2.x = posOffD;
			soundOff.transform.localPosition = newProsD2;
			break;
		}
		
		// Music uses the same layout. A musicOn of 1 puts musicOn at 3 and musicOff at 8.
		switch (GameCore.musicOn) {
		case 0:
			var posOnM = 8;
			var newProsM = musicOn.transform.localPosition;
			newProsM.x = posOnM;
			musicOn.transform.localPosition = newProsM;
			
			var posOffM = 3;
			var newProsM2 = musicOff.transform.localPosition;
			newProsM2.x = posOffM;
			musicOff.transform.localPosition = newProsM2;
			break;
		
		case 1:
			var posOnMD = 3;
			var newProsMD = musicOn.transform.localPosition;
			newProsMD.x = posOnMD;
			musicOn.transform.localPosition = newProsMD;
			
			var posOffMD = 8;
			var newProsMD2 = musicOff.transform.localPosition;
			newProsMD2.x = posOffMD;
			musicOff.transform.localPosition = newProsMD2;
			break;
		}
	}
}
