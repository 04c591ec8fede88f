/*
 * Holds scene references for the menus, buttons and GUI assets. On start it picks one of two GUI
 * styles by screen height.
 */
using UnityEngine;

public class GameControl : MonoBehaviour
{
		public GameObject exitVectorObj;
		public GameObject mainMenu;
		public GameObject optionsMenu;
		public GameObject inGameGUI;
		public GameObject menuStart;
		public GameObject menuOptions;
		public GameObject menuGameCenter;
		public GameObject menuRemoveAds;
		public GameObject menuMoreGames;
		public GameObject menuMusic;
		public GameObject menuSounds;
		public GameObject menuBack;
		public GameObject launchLeft;
		public GameObject launchRight;
		public Font guiFont;
		public GUIStyle daStyle;
		public GUIStyle daStyle2;
		public Texture launchTexture;
		public AudioClip chinkSound;
		private GUIStyle thisStyle;
		public string musicString = "On";
		public string soundString = "On";
		public int guiMode = 0;

		// Use this for initialization
		public virtual void Start ()
		{
				// A height of 481 or more chooses daStyle2; exactly 480 or less, for example 320,
				// chooses daStyle.
				if (Screen.height > 480)
						thisStyle = daStyle2;
				else
						thisStyle = daStyle;
		}
}
