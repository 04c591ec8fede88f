/*
 * Draws a menu that is rebuilt on every OnGUI pass from the value of guiMode: 0 is the main menu,
 * 1 options, 2 the remove-ads prompt, 3 a single texture button and 4 a back screen. Buttons
 * either log a message or change guiMode, and most of them play chinkSound through the object's
 * AudioSource. Start picks thisStyle from the screen height before any menu is drawn with it.
 */
using UnityEngine;

[System.Serializable]
public class GUIScript : MonoBehaviour {

	public Font guiFont;
	public GUIStyle daStyle;
	public GUIStyle daStyle2;
	public Texture launchTexture;
	public AudioClip chinkSound;
	
	private GUIStyle thisStyle;
	public string musicString = "On";
	public string soundString = "On";
	
	//gui modes
	public int guiMode = 0;
	
	// Use this for initialization
	public virtual void Start () {
		// A screen exactly 480 pixels tall still gets daStyle.
		if(Screen.height > 480)
			thisStyle = daStyle2;
		else
			thisStyle = daStyle;
	
	}
	
	public virtual void OnGUI (){
	if(guiMode == 0){ //main menu
		// Rows are Screen.height/8 tall using integer division. For example, a height of 960 gives
		// 120-pixel rows, so Start Game is drawn at y 240. Row 6 is left empty, and More Games
		// sits in the bottom row.
		if(GUI.Button(new Rect(0,Screen.height/8*2,Screen.width,Screen.height/8),"Start Game",thisStyle)){
			Debug.Log("Start");
			audio.PlayOneShot(chinkSound);
		}
		if(GUI.Button(new Rect(0,Screen.height/8*3,Screen.width,Screen.height/8),"Options",thisStyle)){
			guiMode = 1;
			audio.PlayOneShot(chinkSound);
		}
		if(GUI.Button(new Rect(0,Screen.height/8*4,Screen.width,Screen.height/8),"Game Center",thisStyle)){
			Debug.Log("GameC");
			audio.PlayOneShot(chinkSound);
		}
		if(GUI.Button(new Rect(0,Screen.height/8*5,Screen.width,Screen.height/8),"Remove Ads",thisStyle)){
			guiMode = 2;
			audio.PlayOneShot(chinkSound);
		}
		if(GUI.Button(new Rect(0,Screen.height/8*7,Screen.width,Screen.height/8),"More Games",thisStyle)){
			Debug.Log("More Bitch");
			audio.PlayOneShot(chinkSound);
		}
	}
	else if(guiMode == 1){ //options menu
		// An x of minus a quarter of the width pushes each button partly off the left edge. This
		// leaves room for the labels placed at two thirds of the width.
		if(GUI.Button(new Rect(0-Screen.width/4,Screen.height/8*2,Screen.width,Screen.height/8),"Music",thisStyle)){
			Debug.Log("Music");
			audio.PlayOneShot(chinkSound);
		}
		if(GUI.Button(new Rect(0-Screen.width/4,Screen.height/8*3,Screen.width,Screen.height/8),"Sound",thisStyle)){
			Debug.Log("Sound");
			audio.PlayOneShot(chinkSound);
		}
		if(GUI.Button(new Rect(0-Screen.width/4,Screen.height/8*7,Screen.width,Screen.height/8),"Back",thisStyle)){
			guiMode = 0;
			audio.PlayOneShot(chinkSound);
		}
		// The labels have a fixed size of 100 by 50 pixels, whatever the screen size.
		GUI.Label(new Rect(Screen.width/3*2,Screen.height/8*2,100,50),musicString,thisStyle);
		GUI.Label(new Rect(Screen.width/3*2,Screen.height/8*3,100,50),soundString,thisStyle);
		
	}
	else if(guiMode == 2){ //remove ads
		GUI.Label(new Rect(0,Screen.height/8*3,Screen.width,Screen.height/8),"Remove Ads?",thisStyle);
		if(GUI.Button(new Rect(0,Screen.height/8*7,Screen.width,Screen.height/8),"Back",thisStyle)){
			guiMode = 0;
			audio.PlayOneShot(chinkSound);
		}
	}
	else if(guiMode == 3){
		// The 7.20f factor makes y a float. At a height of 960 it gives 864, so the 120-pixel
		// button extends 24 pixels below the screen.
		if(GUI.Button(new Rect(0,(Screen.height/8*7.20f),Screen.width,Screen.height/8),launchTexture,thisStyle)){
			Debug.Log("Bam!!!");
		}
	}
	else if(guiMode == 4){ //more games
		if(GUI.Button(new Rect(0,Screen.height/8*7,Screen.width,Screen.height/8),"Main",thisStyle)){
			guiMode = 0;
			audio.PlayOneShot(chinkSound);
		}
	}
	}
	
	public virtual void Main() {
	}
	
}
