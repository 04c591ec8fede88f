/*
 * Drives an endless run in which a ship flies upward away from a black hole. Start caches tagged
 * scene objects, restores the sound and music flags from PlayerPrefs, and fetches every object
 * pool. FixedUpdate then spawns pooled planets by camera height and pooled junk by time, and while
 * gameState is 3 it steers the ship through its inOrbit phases. The end paths (FellDownGoBoom,
 * OutOfBounds, QuitGame, RetryGame) store best scores and switch gameState. Much of the state is
 * static, so other scripts and the page callback share it through the class.
 */
using UnityEngine;

[System.Serializable]
public class GameCore : MonoBehaviour {

	public AudioClip endGameSound;
	
	private GameObject[] exitButtons;
	
	/// <summary>
	/// Set by OnKongregateAPILoaded; when true, every end-of-run path submits the score through
	/// Application.ExternalCall.
	/// </summary>
	public static bool isKongregate;
	/// <summary>
	/// Stays zero until OnKongregateAPILoaded parses it; Start registers the login listener only
	/// while it is still zero.
	/// </summary>
	public static int userId;
	public static string userName = "Guest";
	public static string gameAuthToken = string.Empty;
	
	private GameObject lastDisplay;
	private GameObject bestDisplay;
	private GameObject rescDisplay;
	private GameObject mostDisplay;
	
	private GameObject pauseButton;
	private GameObject gameOverBack;
	
	private GameObject launchButton;
	
	private int newState;
	
	public float fastPitch = 1;
	public float idlePitch = 0.4f;
	/// <summary>
	/// Per-step change of audio.pitch, falling while orbiting (phase 1) and rising while leaving
	/// orbit (phase 2).
	/// </summary>
	public float pitchTran = 0.01f;
	
	/// <summary>
	/// Size of the relative force along the ship's up at launch, and the speed its velocity is set
	/// to while leaving orbit.
	/// </summary>
	public int forwardVelocity = 25;
	
	public static float scoreStart;
	public static int soundOn;
	public static int musicOn;
	
	/// <summary>
	/// Orbit phase read by FixedUpdate: 0 free flight with gravity, 1 orbiting without gravity, 2
	/// leaving orbit, 3 pushed away from explodeCenter. LeaveOrbit sets 2, and the end paths reset
	/// it to 0.
	/// </summary>
	public static int inOrbit = 0;
	public static GameObject orbitCenter;
	public static int rescueScore;
	/// <summary>
	/// Shown in the Traveled text during a run and compared with the stored best under key
	/// "Traveled" at run end; startGame zeroes it.
	/// </summary>
	public static float score = 0;
	/// <summary>
	/// 3 means a run is live. 4 is set by FellDownGoBoom and OutOfBounds, and 0 by QuitGame. In
	/// FixedUpdate, states 0, 1, 2 and 4 hide the in-game GUI and pause button and stop audio.
	/// </summary>
	public static int gameState;
	public static int isStarting;
	private string musicString = "On";
	private string soundString = "On";
	private TextMesh scoreObject;
	private TextMesh distObject;
	private Transform blackHole;
	public GameObject exitVectorObj;
	private GameObject inGameGUI;
	/// <summary>
	/// Last orbit center seen in phase 1; phase 3 pushes the ship away from this point.
	/// </summary>
	private Vector3 explodeCenter = Vector3.zero;
	/// <summary>
	/// Radius around the orbited planet (phase 2) or explodeCenter (phase 3) within which the ship
	/// is still driven; beyond it inOrbit drops to 0.
	/// </summary>
	public static float exitDistance = 4;
	
	public GameObject[] dezDoodads;
	public float doodadRate = 30;
	private float nextDoodad;
	/// <summary>
	/// Difficulty from 1 to 5, raised by score in phase 1 and reset to 1 by startGame. It shrinks
	/// the first junk roll and widens the later junk ranges.
	/// </summary>
	public static int diffSet = 1;
	/// <summary>
	/// Set together with diffSet, from 0.05 at startGame up to 0.23 once score passes 150.
	/// </summary>
	public static float holeSpeed = 0.05f;
	private int dooDadRange = 3;
	
	private int deadScore;
	
	public GUIStyle daStyle;
	public GUIStyle daStyle2;
	public GUIStyle buttStyle;
	
	public Texture launchTexture;
	
	public AudioClip chinkSound;
	
	GUIStyle thisStyle;
	
	GameObject objPoolSource;
	
	int hasTouched;
		
	public float junkDelay = 1;
	public float planetDistance = 1;
	
	/// <summary>
	/// Planets keep spawning until nextPlanet is this many units above the camera.
	/// </summary>
	int heightSpawn = 100;
	
	/// <summary>
	/// World y for the next planet; it advances by planetDistance after each planet roll.
	/// </summary>
	float nextPlanet;
	/// <summary>
	/// Time.time at which the next junk roll happens.
	/// </summary>
	float nextSpawn;
	
	/// <summary>
	/// Pools chosen by the latest planet and junk rolls.
	/// </summary>
	ObjectPoolS planetPool;
	ObjectPoolS junkPool;
	
	Transform camTrans;
	
	/// <summary>
	/// Set to 1 once an object is activated in the current spawn, so the rest of the pool loop
	/// activates nothing; reset to 0 after each spawn.
	/// </summary>
	int donskies;
	int planDones;
	
	/// <summary>
	/// Lane (0 to 2) of the previous planet. It starts at 3, outside the lanes, so the first planet
	/// may take any lane.
	/// </summary>
	int lastLoc = 3;
	
	//junk
	ObjectPoolS minePool;
	ObjectPoolS chunkPool;
	ObjectPoolS twoOnePool;
	ObjectPoolS asterPool;
	ObjectPoolS GrCube;
	ObjectPoolS nebPool;
	ObjectPoolS satPool;
	ObjectPoolS satPoolTwo;
	ObjectPoolS ballPool;
	ObjectPoolS flatPool;
	ObjectPoolS keyPool;
	ObjectPoolS smallPool;
	ObjectPoolS tardisPool;
	ObjectPoolS escapePool;
	
	//planets
	ObjectPoolS moonPool;
	ObjectPoolS moonBluePool;
	ObjectPoolS moonRustPool;
	ObjectPoolS moonVioPool;
	ObjectPoolS planBluGas;
	ObjectPoolS planBlu;
	ObjectPoolS planEarth;
	ObjectPoolS planJup;
	ObjectPoolS planLava;
	ObjectPoolS planMar;
	ObjectPoolS planOdd;
	ObjectPoolS planSand;
	ObjectPoolS sunBlu;
	ObjectPoolS sunBrown;
	ObjectPoolS sunDarkBlu;
	ObjectPoolS sunRed;
	ObjectPoolS sunYellow;
	
	/// <summary>
	/// Junk index from the first junk roll; as a field it keeps its value between spawns.
	/// </summary>
	int whichBitch;

	// Use this for initialization
	void Start () {
		// Only while no user id has arrived, this registers a page-side login listener that sends
		// "id|name|token" to OnKongregateAPILoaded on the GameCore object.
		if(userId == 0) {
            Application.ExternalEval(
            "kongregate.services.addEventListener('login', function(){"+ 
               "   var services = kongregate.services;"+ 
               "   var params=[services.getUserId(), services.getUsername(), services.getGameAuthToken()].join('|');"+ 
               "   kongregateUnitySupport.getUnityObject().SendMessage('GameCore', 'OnKongregateAPILoaded', params);"+ 
            "});");
			}
		
		// Scene objects are looked up by tag once here, and the later methods use these references
		// without checking them for null.
		exitButtons = GameObject.FindGameObjectsWithTag("ExitButtons");
		pauseButton = GameObject.FindWithTag("Pause");
		lastDisplay = GameObject.FindWithTag("LastScore");
		bestDisplay = GameObject.FindWithTag("BestScore");
		rescDisplay = GameObject.FindWithTag("Rescued");
		mostDisplay = GameObject.FindWithTag("MostRescued");
		objPoolSource = GameObject.FindWithTag("ObjectPool");
		blackHole = GameObject.FindWithTag("BlackHole").transform;
		inGameGUI = GameObject.FindWithTag("TopGUI");
		gameOverBack = GameObject.FindWithTag("GameOver");
		launchButton = GameObject.FindWithTag("Launch");
		scoreObject = (TextMesh)GameObject.FindWithTag("Traveled").GetComponent(typeof(TextMesh));
		distObject = (TextMesh)GameObject.FindWithTag("Distance").GetComponent(typeof(TextMesh));
		
		// The "Sound" key stands for both settings: when it exists, "Music" is read too, and on
		// first run both are stored as 1.
		if(PlayerPrefs.HasKey("Sound")) {
			soundOn = PlayerPrefs.GetInt("Sound");
			musicOn = PlayerPrefs.GetInt("Music");
		
		} else {
			soundOn = 1;
			musicOn = 1;
			PlayerPrefs.SetInt( "Sound", soundOn);
			PlayerPrefs.SetInt( "Music", musicOn);
		}
		
		// Values other than 0 or 1 leave the strings at their "On" defaults and the music
		// unstarted.
		switch(musicOn) {
			case 0:
				musicString = "Off";
			break;
			
			case 1:
				audio.Play();
				musicString = "On";
			break;
		}
		
		switch(soundOn) {
			case 0:
				soundString = "Off";
			break;
			
			case 1:
				soundString ="On";
			break;
		}
		
				// Initial push along the ship's up, the same force startGame applies.
				rigidbody.AddRelativeForce(Vector3.up * forwardVelocity);
		
		// Screens taller than 480 pixels get daStyle2, all others daStyle.
		if(Screen.height > 480) {
			thisStyle = daStyle2;
		} else {
			thisStyle = daStyle;
		}
		
		// Each pool field is the ObjectPoolS component on the GameObject that the ObjectPool
		// component holds; the spawn code picks among them by index.
		ObjectPool m = objPoolSource.GetComponent(typeof(ObjectPool)) as ObjectPool;
							
			camTrans = Camera.main.gameObject.transform;
										
		///Junk
			minePool = m.minePool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			chunkPool = m.chunkPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			twoOnePool = m.twoOnePool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			asterPool = m.asterPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			GrCube = m.GrCube.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			nebPool = m.nebPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			satPool = m.satPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			satPoolTwo = m.satPoolTwo.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			ballPool = m.ballPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			flatPool = m.flatPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			keyPool = m.keyPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			smallPool = m.smallPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			tardisPool = m.tardisPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			escapePool = m.escapePool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			
			
		///Planets
			moonPool = m.moonPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			moonBluePool = m.moonBluePool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			moonRustPool = m.moonRustPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			moonVioPool = m.moonVioPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			planBluGas = m.planBluGas.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			planBlu = m.planBlu.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			planEarth = m.planEarth.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			planJup = m.planJup.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			planLava = m.planLava.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			planMar = m.planMar.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			planOdd = m.planOdd.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			planSand = m.planSand.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			sunBlu = m.sunBlu.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			sunBrown = m.sunBrown.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			sunDarkBlu = m.sunDarkBlu.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			sunRed = m.sunRed.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
			sunYellow = m.sunYellow.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
	}
	
	// Update is called once per frame
	void Update () {	
		// Pressing space shows the exit vector and releasing it starts leaving orbit; key presses
		// in other states are ignored.
		if(gameState == 3) {
			if(Input.GetKeyDown("space")) {
			LightOn();
			}
			
			if(Input.GetKeyUp("space")) {
			LeaveOrbit();
			}
		}
	}
	
	/// <summary>
	/// Runs the planet spawn, the junk spawn and then the state step, in that order, on every
	/// physics step whatever gameState is.
	/// </summary>
	void FixedUpdate() {
		
		//Spawn the Planets
		if(nextPlanet < Camera.main.transform.position.y + heightSpawn) {
					// The first roll picks a class with equal odds, then an index within it: 0
					// gives 0 to 3 (moons), 1 gives 4 to 11, and 2 gives 12 to 16 (suns). Integer
					// Random.Range excludes its upper bound; for example, bigpick 1 then 8 selects
					// planLava.
					int bigpick = Random.Range(0,3);
					int whichPlan = 0;
						switch(bigpick) {
							case 0:
								whichPlan = Random.Range(0,4);
							break;
							
							case 1:
								whichPlan = Random.Range(4,12);
							break;
							
							case 2:
								whichPlan = Random.Range(12,17);
							break;
						}
			
						switch(whichPlan) {
							case 0:
								planetPool = moonPool;
							break;
							
							case 1:
								planetPool = moonBluePool;
							break;
							
							case 2:
								planetPool = moonRustPool;
							break;
							
							case 3:
								planetPool = moonVioPool;
							break;
							
							case 4:
								planetPool = planBluGas;
							break;
							
							case 5:
								planetPool = planBlu;
							break;
							
							case 6:
								planetPool = planEarth;
							break;
							
							case 7:
								planetPool = planJup;
							break;
							
							case 8:
								planetPool = planLava;
							break;
							
							case 9:
								planetPool = planMar;
							break;
							
							case 10:
								planetPool = planOdd;
							break;
							
							case 11:
								planetPool = planSand;
							break;
							
							case 12:
								planetPool = sunBlu;
							break;
							
							case 13:
								planetPool = sunBrown;
							break;
							
							case 14:
								planetPool = sunDarkBlu;
							break;
							
							case 15:
								planetPool = sunRed;
							break;
							
							case 16:
								planetPool = sunYellow;
							break;
						}
						
						// Rerolls until the lane differs from the last one, so two consecutive
						// planets never share a lane.
						int whichOne = Random.Range(0,3);
							while(whichOne == lastLoc) {
							whichOne = Random.Range(0,3);
							}
						
						lastLoc = whichOne;
			
						// Uses the float overload, so randX lies in -1..1.1; it jitters both x and
						// y.
						float randX = Random.Range(-1,1.1f);
						
					// Lanes center at x -5.5, 0 and 5.5. Lane 2 with randX 0.3 gives 2*5.5-5.5+0.3
					// = 5.8, and the same 0.3 offsets y from nextPlanet.
					float theSpot = whichOne * 5.5f - 5.5f + randX;
					// Activates the first inactive object in the chosen pool. If every object is
					// active, no planet appears, but nextPlanet still advances.
					for (int i = 0; i < planetPool.objPool.Length; i++)
						if (!planetPool.objPool[i].active && planDones == 0)
						{
														planetPool.objPool[i].transform.position = 
								new Vector3(theSpot, nextPlanet + randX, 0);
							planetPool.objPool[i].SetActiveRecursively(true);
							// Lava planets (index 8) start their LavaPlanet, reached through
							// GravitySuicide.gravCollider, only when sound is on.
							if(whichPlan == 8 && soundOn == 1) {
								GravitySuicide grav = planetPool.objPool[i].GetComponent(typeof(GravitySuicide)) as GravitySuicide;
								LavaPlanet lav = grav.gravCollider.GetComponent(typeof(LavaPlanet)) as LavaPlanet;
								lav.TurnOn();
							}

								planDones = 1;	
						}
		
		
		// At most one planet spawns per step, so catching up after a large camera jump takes
		// several steps.
		nextPlanet += planetDistance;
		
		planDones = 0;
		} //End Planet Spawn
		
		
		//Spawn the junk

			if(nextSpawn < Time.time) {
				
					// The first roll shrinks as diffSet grows: diffSet 1 rolls 0 to 6, while
					// diffSet 5 rolls only 0 to 2. Higher difficulty therefore favours mines (case
					// 0) and the widened range of case 2.
					int bigpick = Random.Range(0,8-diffSet);
						switch(bigpick) {
							case 0:
								whichBitch = 0;
							break;
							
							case 1:
								whichBitch= Random.Range(1,6);
							break;
							
							case 2:
								// With diffSet 1 this gives 6 or 7. With diffSet 5 it gives 6 to
								// 12, which reaches escapePool, GrCube, twoOnePool, asterPool and
								// nebPool.
								whichBitch = Random.Range(6,8+diffSet);
							break;
							
							case 3:
								whichBitch = Random.Range(6,7+diffSet);
							break;
							
							case 4:
								// With diffSet 1 this is Random.Range(6,7), which always returns
								// 6.
								whichBitch = Random.Range(6,6+diffSet);
							break;
							
							case 5:
								whichBitch = Random.Range(6,9);
							break;
							
							case 6:
								whichBitch = Random.Range(1,8);
							break;
							
							case 7:
								whichBitch = Random.Range(1,7);
							break;
							
						}
			
			int bigpijk = whichBitch;
						switch(bigpijk) {
							case 0:
								junkPool = minePool;
							break;
							
							case 1:
								junkPool = chunkPool;
							break;
							
							case 2:
								junkPool = keyPool;
							break;
							
							case 3:
								junkPool = smallPool;
							break;
							
							case 4:
								junkPool = ballPool;
							break;
							
							case 5:
								junkPool = flatPool;
							break;
							
							case 6:
								junkPool = satPool;
							break;
							
							case 7:
								junkPool = satPoolTwo;
							break;
							
							case 8:
								junkPool = escapePool;
							break;
							
							case 9:
								junkPool = GrCube;
							break;
							
							case 10:
								junkPool = twoOnePool;
							break;
							
							case 11:
								junkPool = asterPool;
							break;
							
							case 12:
								junkPool = nebPool;
							break;
							
							case 13:
								junkPool = tardisPool;
							break;
						}
			
					// Same single-activation pattern as the planets: new junk appears 50 units
					// above the camera at a random x in -5.5..5.5. nextSpawn moves on even when no
					// pooled object was free.
					for (int i = 0; i < junkPool.objPool.Length; i++)
						if (!junkPool.objPool[i].active && donskies == 0)
						{
							junkPool.objPool[i].SetActiveRecursively(true);
								junkPool.objPool[i].transform.position = 
								new Vector3(Random.Range(-5.5f, 5.5f), camTrans.position.y + 50, 0);

								donskies = 1;	
						}
		
			
			nextSpawn = Time.time + junkDelay;
			
			donskies = 0;
			} //End junk Spawn
		
		switch(gameState) {
			case 0:
				inGameGUI.SetActiveRecursively(false);
	
				pauseButton.SetActiveRecursively(false);
				audio.Stop();
			break;
			
			case 1:
				inGameGUI.SetActiveRecursively(false);
	
				pauseButton.SetActiveRecursively(false);
				audio.Stop();
			break;
			
			case 2:
				inGameGUI.SetActiveRecursively(false);
	
							pauseButton.SetActiveRecursively(false);
				audio.Stop();
			break;
			
			case 3:
	// In state 3 audio plays only while soundOn is nonzero, so a SoundSwitch takes effect on the
	// next physics step.
	if(!audio.isPlaying && soundOn != 0) {
			audio.Play();
			} else if(audio.isPlaying && soundOn == 0) {
				audio.Stop();
			}
				inGameGUI.SetActiveRecursively(true);
							pauseButton.SetActiveRecursively(true);
				scoreObject.text = score.ToString();
		
				// Dropping below DestroyerOfWorlds.minYPos ends the run. The ship is unparented
				// first, so its later moves no longer follow its former parent.
				if(transform.position.y < DestroyerOfWorlds.minYPos) 	
					{
							transform.parent = null;
							FellDownGoBoom();
					}
		
					
					// Leaving |x| > 16 ends the run through OutOfBounds, unless the fall above
					// has already ended it and moved the ship aside.
					if(gameState == 3 && Mathf.Abs(transform.position.x) > 16) {
						OutOfBounds();
					}
				
					// Pins the ship to z = 0 on every step to keep it in the play plane.
					var t = 0;
            		var v = transform.position;
            		v.z = t;
            		transform.position = v;

				
				switch(inOrbit) {
					case 0:
						// Speed is clamped to 10..35 and divided by 25, giving a pitch of 0.4 to
						// 1.4; for example, speed 50 gives 1.4.
						audio.pitch = Mathf.Clamp(rigidbody.velocity.magnitude, 10, 35) / 25;
						// Shows height above the black hole in tens of units, rounded to a whole
						// number: 347 units gives 34.7, shown as 35.
						distObject.text = ToFixed((transform.position.y - blackHole.position.y) / 10, 0).ToString();
						// Turns the ship so its up axis points along its velocity.
						transform.rotation = Quaternion.FromToRotation(Vector3.up, rigidbody.velocity);
						rigidbody.useGravity = true;
					break;
					
					case 1:
						// Pitch falls by pitchTran each step and stops once it is at or below 0.6.
						if(!(audio.pitch <= 0.6f)) {
							audio.pitch = audio.pitch - pitchTran;
						}
						distObject.text = 
				ToFixed((orbitCenter.transform.position.y - blackHole.position.y) / 10, 0).ToString();
						rigidbody.useGravity = false;
					
					// The bands use strict bounds, so a score of exactly 25, 75 or 150 matches
					// none and keeps the previous settings. For example, score 30 sets diffSet 3
					// and holeSpeed 0.13.
					if(score > 10 && score < 25) {
						diffSet = 2; //Switch to Easy
						dooDadRange = 3;
						holeSpeed = 0.1f;
					}
					
					if(score > 25 && score < 75) {
						diffSet = 3; //Switch to Normal
						dooDadRange = 4;
						holeSpeed = 0.13f;
					}
					
					if(score > 75 && score < 150) {
						diffSet = 4; //Switch to Hard
						dooDadRange = 5;
						holeSpeed = 0.18f;
					}
					
					if(score > 150) {
						diffSet = 5; //Switch to Insane Dog
						dooDadRange = 6;
						holeSpeed = 0.23f;
					}
					
						explodeCenter = orbitCenter.transform.position;
						break;
					
					case 2:
						// Pitch climbs by pitchTran each step until it reaches 2.
						if(!(audio.pitch >= 2)) {
							audio.pitch = audio.pitch + pitchTran;
						}
						transform.parent = null;
						distObject.text = ToFixed((transform.position.y - blackHole.position.y) / 10, 0).ToString();
						float dist = orbitCenter == null ? exitDistance : Vector3.Distance(transform.position, orbitCenter.transform.position);
							// While the ship is still within exitDistance of the planet, its
							// velocity is reset every step to forwardVelocity along its own up.
							// Past that distance, or with no planet orbited yet, it switches to free
							// flight with gravity.
							if(dist < exitDistance == true) {
							rigidbody.velocity = Vector3.zero;
							rigidbody.AddRelativeForce(Vector3.up * forwardVelocity);
							Vector3 velNorm = rigidbody.velocity;
							rigidbody.velocity = velNorm.normalized * forwardVelocity;
							orbitCenter.transform.rotation = Quaternion.identity;
					} else {
						inOrbit = 0;
					}
				break;
					
					case 3:
						// Uses the same speed-based pitch as free flight but divides by 20, giving
						// 0.5 to 1.75.
						audio.pitch = Mathf.Clamp(rigidbody.velocity.magnitude, 10, 35) / 20;
						distObject.text = ToFixed((transform.position.y - blackHole.position.y) / 10, 0).ToString();
						double distEx = Vector3.Distance(transform.position, explodeCenter);
							if(distEx < exitDistance == true) {
							transform.parent = null;
							rigidbody.velocity = Vector3.zero;
							// The force points from explodeCenter to the ship, throwing it
							// straight away. The orbit center's parent is deactivated on every
							// step while the ship is within range.
							Vector3 direction = transform.position - explodeCenter;
							direction = direction.normalized;
							rigidbody.AddForce(direction * forwardVelocity);
							orbitCenter.transform.parent.gameObject.SetActiveRecursively(false);
					} else {
						inOrbit = 0;
					}	
				break;
				}
				break;
			
			case 4:
				inGameGUI.SetActiveRecursively(false);
				

				
				pauseButton.SetActiveRecursively(false);
				audio.Stop();
			break;
		}
			
		
	}
	
	/// <summary>
	/// Once leaving has begun, further releases do nothing; the first one hides the exit vector
	/// that LightOn showed.
	/// </summary>
	void LeaveOrbit() {
		if(inOrbit != 2) {
			inOrbit = 2;
			exitVectorObj.active = false;
		}
	}
	
	/// <summary>
	/// Shows the exit vector while space is held.
	/// </summary>
	void LightOn() {
		 	exitVectorObj.active = true;
	}
	
	/// <summary>
	/// The camera goes 30 above the black hole. The ship takes the camera's position, then z 0 and
	/// 30 more in y, so it starts 60 above the black hole with identity rotation. Then it is pushed
	/// along its up, scores and difficulty reset, and gameState 3 starts play.
	/// </summary>
	public void startGame() {
		Vector3 camPos = camTrans.position;
		camPos.y = blackHole.position.y + 30;
		camTrans.position = camPos;
		Vector3 pos = transform.position;
		pos.y = camTrans.position.y;
		transform.position = pos;
		transform.position = Camera.main.transform.position;
		pos = transform.position;
		pos.z = 0;
		transform.position = pos;
		pos = transform.position;
		pos.y = pos.y + 30;
		transform.position = pos;
		transform.rotation = Quaternion.identity;
		rigidbody.AddRelativeForce(Vector3.up * forwardVelocity);
		scoreStart = transform.position.y;
		renderer.enabled = true;  
		rescueScore = 0;
		score = 0;
		holeSpeed = 0.05f;
		diffSet = 1;
		
		gameState = 3;
		isStarting = 1;
		
	}
	
	/// <summary>
	/// Ends a run after a fall: the ship stops, is hidden and moves 70 units along x. Beaten bests
	/// are stored, the four result displays are filled, and the game-over panel and launch button
	/// slide in.
	/// </summary>
	public void FellDownGoBoom() {
		rigidbody.velocity = Vector3.zero;
		renderer.enabled = false;
		inOrbit = 0;
		
		
		Vector3 pos = transform.position;
		pos.x = pos.x + 70;
		transform.position = pos;
		
		// GetInt returns 0 for a missing key, so any positive result of a first run is stored.
		// Score is compared as a float and stored truncated, so 12.9 is stored as 12.
		int storedTraveled = PlayerPrefs.GetInt("Traveled");
		int storedRescue = PlayerPrefs.GetInt("Rescued");
			if(score > storedTraveled)
				PlayerPrefs.SetInt("Traveled", (int)score);
			
			if(rescueScore > storedRescue)
				PlayerPrefs.SetInt("Rescued", rescueScore);
	
		deadScore = (int)score;
		
		NumDisplay rescC = rescDisplay.GetComponent(typeof(NumDisplay)) as NumDisplay;
		NumDisplay mostC = mostDisplay.GetComponent(typeof(NumDisplay)) as NumDisplay;
		NumDisplay lastC = lastDisplay.GetComponent(typeof(NumDisplay)) as NumDisplay;
		NumDisplay bestC = bestDisplay.GetComponent(typeof(NumDisplay)) as NumDisplay;
					
		lastC.numToBeDisplayed = (int)score;
		bestC.numToBeDisplayed = PlayerPrefs.GetInt("Traveled");	
		rescC.numToBeDisplayed = rescueScore;
		mostC.numToBeDisplayed = PlayerPrefs.GetInt("Rescued");
		if(soundOn == 1) {
		blackHole.gameObject.audio.PlayOneShot(endGameSound);
		}
		
        if (isKongregate)
            Application.ExternalCall( "kongregate.stats.submit", "Score", score );
		
		gameState = 4;		
		// Game-over panel slides to x 0 and the launch button to x 24; MenuReset reverses both
		// moves.
		Vector3 overPos = gameOverBack.transform.localPosition;
		overPos.x = 0;
		gameOverBack.transform.localPosition = overPos;
		
		Vector3 launchPos = launchButton.transform.localPosition;
		launchPos.x = 24;
		launchButton.transform.localPosition = launchPos;

	}
	
	/// <summary>
	/// Plays endGameSound first, then records bests, fills the result displays, sets gameState 4
	/// and slides the panels as FellDownGoBoom does.
	/// </summary>
	public void OutOfBounds() {
		if(soundOn == 1) {
				blackHole.gameObject.audio.PlayOneShot(endGameSound);
				}
		rigidbody.velocity = Vector3.zero;
		int storedTraveled = PlayerPrefs.GetInt("Traveled");
		int storedRescue = PlayerPrefs.GetInt("Rescued");
			if(score > storedTraveled)
				PlayerPrefs.SetInt("Traveled", (int)score);
			
			if(rescueScore > storedRescue)
				PlayerPrefs.SetInt("Rescued", rescueScore);
	
		deadScore = (int)score;
		
		(lastDisplay.GetComponent(typeof(NumDisplay)) as NumDisplay).numToBeDisplayed = (int)score;
		(bestDisplay.GetComponent(typeof(NumDisplay)) as NumDisplay).numToBeDisplayed = PlayerPrefs.GetInt("Traveled");
		(rescDisplay.GetComponent(typeof(NumDisplay)) as NumDisplay).numToBeDisplayed = rescueScore;
		(mostDisplay.GetComponent(typeof(NumDisplay)) as NumDisplay).numToBeDisplayed = PlayerPrefs.GetInt("Rescued");
		// Unlike FellDownGoBoom, this path leaves the ship rendered in place.
		gameState = 4;
		Vector3 overPos = gameOverBack.transform.localPosition;
		overPos.x = 0;
		gameOverBack.transform.localPosition = overPos;
		
		Vector3 launchPos = launchButton.transform.localPosition;
		launchPos.x = 24;
		launchButton.transform.localPosition = launchPos;
		 
        if (isKongregate)
            Application.ExternalCall( "kongregate.stats.submit", "Score", score );
		 
	}
	
	/// <summary>
	/// Returns the game-over panel to x -24 and the launch button to x 0.
	/// </summary>
	public void MenuReset() {
		Vector3 overPos = gameOverBack.transform.localPosition;
		overPos.x = -24;
		gameOverBack.transform.localPosition = overPos;
		
		Vector3 launchPos = launchButton.transform.localPosition;
		launchPos.x = 0;
		launchButton.transform.localPosition = launchPos;
	}
	
	/// <summary>
	/// Stores bests and submits the score like the other end paths, but leaves the result displays
	/// untouched. The ship moves to camera height and 70 units aside, time scale returns to 1, and
	/// gameState 0 hides the in-game GUI.
	/// </summary>
	public void QuitGame() {
		rigidbody.velocity = Vector3.zero;
		renderer.enabled = false;
		inOrbit = 0;
		
		Vector3 pos = transform.position;
		pos.y = camTrans.position.y;
		transform.position = pos;
		pos = transform.position;
		pos.x = pos.x + 70;
		transform.position = pos;
				
				int storedTraveled = PlayerPrefs.GetInt("Traveled");
			int storedRescue = PlayerPrefs.GetInt("Rescued");
			if(score > storedTraveled)
				PlayerPrefs.SetInt("Traveled", (int)score);
			
			if(rescueScore > storedRescue)
				PlayerPrefs.SetInt("Rescued", rescueScore);	
        if (isKongregate)
            Application.ExternalCall( "kongregate.stats.submit", "Score", score );
		Time.timeScale = 1;
		gameState = 0;
	}

	/// <summary>
	/// Restarts directly: stops and hides the ship, stores bests, submits the score, and restores
	/// time scale before startGame repositions camera and ship.
	/// </summary>
	public void RetryGame() {
		rigidbody.velocity = Vector3.zero;
		renderer.enabled = false;
		inOrbit = 0;
		Vector3 camPos = camTrans.position;
		camPos.y = blackHole.position.y + 20;
		camTrans.position = camPos;
		Vector3 pos = transform.position;
		pos.y = camTrans.position.y;
		transform.position = pos;
		pos = transform.position;
		pos.x = pos.x + 70;
		transform.position = pos;

			int storedTraveled = PlayerPrefs.GetInt("Traveled");
			int storedRescue = PlayerPrefs.GetInt("Rescued");
			if(score > storedTraveled)
				PlayerPrefs.SetInt("Traveled", (int)score);
			
			if(rescueScore > storedRescue)
				PlayerPrefs.SetInt("Rescued", rescueScore);
		
		if(isKongregate)
            Application.ExternalCall( "kongregate.stats.submit", "Score", score );
		Time.timeScale = 1;
		startGame();
		
	}
	
	/// <summary>
	/// MenuReset runs first so the game-over panel slides away before the new run begins.
	/// </summary>
	public void OverRetry() {
		MenuReset();
		RetryGame();
	}
	
	/// <summary>
	/// Sets every ExitButtons object to 0 degrees around z; HowToPause turns them to 180.
	/// </summary>
	public void HowToMain() {
		foreach(GameObject buttons in exitButtons) {
				buttons.transform.eulerAngles = new Vector3(0,0,0);
			}
	}
	
		public void HowToPause() {
		foreach(GameObject buttons in exitButtons) {
				buttons.transform.eulerAngles = new Vector3(0,0,180);
			}

	}

	/// <summary>
	/// Only flips and stores the flag, without starting or stopping any playback; values other than
	/// 0 or 1 stay as they are.
	/// </summary>
	public void MusicSwitch() {
		switch(musicOn) {
			case 0:
				musicOn = 1;
				PlayerPrefs.SetInt("Music", musicOn);
			break;
			
			case 1:
				musicOn = 0;
				PlayerPrefs.SetInt("Music", musicOn);
			break;
		}
	}
	
	/// <summary>
	/// Toggles soundOn, tells the black hole's DestroyerOfWorlds to TurnOn or TurnOff, and stores
	/// the flag.
	/// </summary>
	public void SoundSwitch() {
	
		DestroyerOfWorlds sub = blackHole.gameObject.GetComponent(typeof(DestroyerOfWorlds)) as DestroyerOfWorlds;
		
		switch(soundOn) {
			case 0:
				soundOn = 1;
				sub.TurnOn();
				PlayerPrefs.SetInt("Sound", soundOn);
			break;
			
			case 1:
				soundOn = 0;
				sub.TurnOff();
				PlayerPrefs.SetInt("Sound", soundOn);
			break;
		}
	}
	
	/// <summary>
	/// Rounds val to precis decimals by scaling with 10^precis: ToFixed(3.14159f, 2) gives
	/// Round(314.159)/100 = 3.14, and precis 0 gives a whole number.
	/// </summary>
	public static float ToFixed(float val, int precis) {
		float numB = 10;
		int pow = precis;
		if(precis == 0) {
			pow = 0;
		}
		
		numB = Mathf.Pow(numB, pow);
		return Mathf.Round(val * numB) / numB;
	}
	
	/// <summary>
	/// A coin flip chooses between the negated range and the positive range, and the cast to int
	/// truncates toward zero. For example, from 2 and to 5 yields -5 to -2 or 2 to 5, with 3.7
	/// becoming 3.
	/// </summary>
	public static int DirectDecide(float from, float to) {
		int final = 0;
		
		int whichOne = Random.Range(0,2);
		
		switch(whichOne) {
			case 0:
					final = (int)Random.Range(-from, -to);
			break;
			
			case 1:
					final = (int)Random.Range(from, to);
			break;
		}
		
		return final;
	}
	
	/// <summary>
	/// Returns the first element whose "active" property, read through the UnityScript runtime,
	/// equals false. Returns null when the array is empty or every element is active.
	/// </summary>
	public static object FindUnused(UnityScript.Lang.Array pool) {
		
        for (var i = 0; i < pool.length; i++)
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(pool[i], "active"), false))
                return pool[i];
			 
        return null;
	}
	
	/// <summary>
	/// Receives "id|name|token" from the page listener registered in Start and fills the static
	/// user fields. A non-numeric id makes int.Parse throw, and fewer than three fields throw on
	/// indexing; in either case isKongregate is already true.
	/// </summary>
	void OnKongregateAPILoaded(string userInfoString) {
        isKongregate = true;
        string[] infoParams = userInfoString.Split("|"[0]);
        userId = int.Parse(infoParams[0]);
        userName = infoParams[1];
        gameAuthToken = infoParams[2];
    }
}
