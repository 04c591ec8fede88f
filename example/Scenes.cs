/*
 * Builds both scenes in code. Loading makes the load camera with its LoadingScript and registers
 * Game as the builder for level GravityEscape_Game, so an additive load of that name runs Game and
 * reports done at once. Game creates the ship, black hole, camera, GUI objects, score displays and
 * menus, setting each script's fields by hand. ObjectPools then builds inactive prefab trees with
 * the Planet, Lava, Sun, Mine, Drifter and Broken builders and hands them to pools. The static
 * fields keep objects for the host, and Shown reads a display back from its digit objects.
 */
using System.Linq;
using UnityEngine;

// The engine's host part: the loading scene and the game scene, built in code with each object
// named and tagged as the scripts look it up. Pool prefabs are inactive trees, as prefabs are not
// in a Unity scene.
public static class Scenes
{
	/// <summary>
	/// These are null until Game has run; Program treats a null ship as still loading and a null
	/// displays array as empty.
	/// </summary>
	public static Transform ship, blackHole;
	public static TextMesh distance;
	public static NumDisplay[] displays;

	public static void Loading()
	{
		GameObject loadCamera = Make("LoadCamera");
		loadCamera.AddComponent<Camera>();
		loadCamera.AddComponent<LoadingScript>().loadCamera = loadCamera;
		// Without this entry, the level load prints that the level is not in the build settings
		// and returns null.
		Application.levels["GravityEscape_Game"] = Game;
	}

	public static void Game()
	{
		GameObject player = Make("GameCore", null, "Player", 70, 0);
		GameCore core = player.AddComponent<GameCore>();
		// Mass 1, and no gravity until GameCore turns it on in flight.
		player.AddComponent<Rigidbody>().useGravity = false;
		// This is a solid sphere of radius 0.5 on the rigidbody's own object, so the physics step
		// counts it as attached. Pairs where neither side has a rigidbody on its object or a
		// parent are skipped, and no pool collider built here has one, so pool objects sense the
		// ship but not each other.
		Sphere(player, 0.5f, false);
		player.AddComponent<AudioSource>();
		player.AddComponent<Renderer>();
		core.endGameSound = Clip("EndGame");
		core.chinkSound = Clip("Chink");
		core.planetDistance = 15;
		core.junkDelay = 2;
		core.forwardVelocity = 1000;
		core.exitVectorObj = Make("ExitVector", player);
		// ExitVector is a child of the ship and starts inactive; Headlights below gets this same
		// object.
		core.exitVectorObj.active = false;
		ship = player.transform;

		GameObject hole = Make("BlackHole", null, "BlackHole", 0, 0);
		hole.AddComponent<DestroyerOfWorlds>();
		hole.AddComponent<AudioSource>();
		blackHole = hole.transform;

		GameObject cameraObject = Make("Main Camera", null, "MainCamera", 0, 70);
		// Make puts every object at z 0, so the camera's z of -30 is set after it, keeping x 0 and
		// y 70.
		cameraObject.transform.position = new Vector3(0, 70, -30);
		cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<AudioSource>().clip = Clip("Music");
		GameCamera gameCamera = cameraObject.AddComponent<GameCamera>();
		gameCamera.playerShip = ship;
		// The walls sit 16 to either side of the camera's x at its height, with no parent.
		gameCamera.leftSpaceWall = Make("LeftWall", null, null, -16, 70).transform;
		gameCamera.rightSpaceWall = Make("RightWall", null, null, 16, 70).transform;
		gameCamera.destroyerTrans = blackHole;

		GameObject topGUI = Make("TopGUI", null, "TopGUI");
		Make("Traveled", topGUI, "Traveled").AddComponent<TextMesh>();
		distance = Make("Distance", topGUI, "Distance").AddComponent<TextMesh>();
		GameObject pause = Make("Pause", null, "Pause");
		pause.AddComponent<GUIGeneric>().pauseButton = pause;
		GameObject gameOver = Make("GameOver", null, "GameOver", -24, 0);
		// There is one NumDisplay per tag, named and tagged after it under GameOver, kept in this
		// order, which is the order the show command prints.
		displays = new[] { "LastScore", "BestScore", "Rescued", "MostRescued" }.Select(tag => Display(tag, gameOver)).ToArray();
		Make("Launch", null, "Launch");
		// ExitMain and ExitPause share the ExitButtons tag, so a lookup by that tag can find
		// either or both.
		Make("ExitMain", null, "ExitButtons");
		Make("ExitPause", null, "ExitButtons");

		GameObject options = Make("Options");
		OnOffSwap swap = options.AddComponent<OnOffSwap>();
		swap.musicOn = Make("MusicOn", options);
		swap.musicOff = Make("MusicOff", options);
		swap.soundOn = Make("SoundOn", options);
		swap.soundOff = Make("SoundOff", options);

		GameObject arrows = Make("Arrows");
		b arrowScript = arrows.AddComponent<b>();
		arrowScript.runMat = new Material();
		arrowScript.arrows = Make("ArrowMarks", arrows);

		GameObject menu = Make("Menu");
		menu.AddComponent<AudioSource>();
		// No new clip is made here: the menu's chink is the same AudioClip object as the ship's.
		menu.AddComponent<GUIScript>().chinkSound = core.chinkSound;
		Make("Headlights").AddComponent<Headlights>().exitVectorObj = core.exitVectorObj;

		ObjectPools();
	}

	// Each pool holds three references to a prefab made inactive with its children, which
	// ObjectPoolS copies at Awake.
	static void ObjectPools()
	{
		GameObject root = Make("ObjectPool", null, "ObjectPool");
		ObjectPool p = root.AddComponent<ObjectPool>();
		// This one emitter is passed as fx to planets, suns, light and solid junk and pods, so all
		// their emits add to a single count.
		GameObject effect = Make("Effect", root, "Effect");
		ParticleEmitter fx = effect.AddComponent<ParticleEmitter>();
		GameObject Pool(GameObject prefab)
		{
			// Prefab only made the root inactive; this also turns off every child made under it
			// since, such as wells, meshes and rings.
			prefab.SetActiveRecursively(false);
			// The pool is named after the prefab, so Moon gives MoonPool, under the ObjectPool
			// root.
			GameObject pool = Make(prefab.name + "Pool", root);
			pool.AddComponent<ObjectPoolS>().objPool = new[] { prefab, prefab, prefab };
			return pool;
		}
		// breakType 0 to 9 runs in the same order as the ten Broken prefabs at the end, from Moon
		// to PlanetSand; the two gas giants use canBreak 0 instead.
		p.moonPool = Pool(Planet("Moon", 1, 0, fx));
		p.moonBluePool = Pool(Planet("MoonBlue", 1, 1, fx));
		p.moonRustPool = Pool(Planet("MoonRust", 1, 2, fx));
		p.moonSpekPool = Pool(Planet("MoonSpek", 1, 3, fx));
		p.moonVioPool = Pool(Planet("MoonViolet", 1, 4, fx));
		p.planBlu = Pool(Planet("PlanetBlue", 1, 5, fx));
		p.planEarth = Pool(Planet("PlanetEarth", 1, 6, fx));
		p.planMar = Pool(Planet("PlanetMars", 1, 7, fx));
		p.planOdd = Pool(Planet("PlanetOdd", 1, 8, fx));
		p.planSand = Pool(Planet("PlanetSand", 1, 9, fx));
		p.planBluGas = Pool(Planet("PlanetBlueGas", 0, 0, fx));
		p.planJup = Pool(Planet("PlanetJupiter", 0, 0, fx));
		p.planLava = Pool(Lava());
		p.sunBlu = Pool(Sun("SunBlue", fx));
		p.sunBrown = Pool(Sun("SunBrown", fx));
		p.sunDarkBlu = Pool(Sun("SunDarkBlue", fx));
		p.sunRed = Pool(Sun("SunRed", fx));
		p.sunYellow = Pool(Sun("SunYellow", fx));
		p.minePool = Pool(Mine());
		p.escapePool = Pool(Pod(fx));
		p.nebPool = Pool(Cloud());
		p.chunkPool = Pool(Light("Chunk", fx));
		p.keyPool = Pool(Light("Key", fx));
		p.smallPool = Pool(Light("Small", fx));
		p.ballPool = Pool(Light("Ball", fx));
		p.flatPool = Pool(Light("Flat", fx));
		p.satPool = Pool(Solid("Satellite", fx).gameObject);
		p.satPoolTwo = Pool(Solid("SatelliteTwo", fx).gameObject);
		p.GrCube = Pool(Solid("GreenCube", fx).gameObject);
		// Monolith and Asteroid get a gravity-free rigidbody on their mesh child, not on the root.
		// The child is not above the root's collider, so that collider still counts as having
		// none.
		SpaceJunk twoOne = Solid("Monolith", fx);
		twoOne.targetObj.AddComponent<Rigidbody>().useGravity = false;
		twoOne.targetObj.AddComponent<Rotate_2001>();
		p.twoOnePool = Pool(twoOne.gameObject);
		SpaceJunk aster = Solid("Asteroid", fx);
		aster.targetObj.AddComponent<Rigidbody>().useGravity = false;
		aster.targetObj.AddComponent<Rotate_Asteroid>();
		p.asterPool = Pool(aster.gameObject);
		SpaceJunk tardis = Solid("Tardis", fx);
		tardis.targetObj.AddComponent<Tardis_Rotate>();
		tardis.targetObj.AddComponent<Spinnit>();
		p.tardisPool = Pool(tardis.gameObject);
		p.brokeM = Pool(Broken("BrokenMoon"));
		p.brokeMBlu = Pool(Broken("BrokenMoonBlue"));
		p.brokeMRus = Pool(Broken("BrokenMoonRust"));
		p.brokeMSpe = Pool(Broken("BrokenMoonSpek"));
		p.brokeMVio = Pool(Broken("BrokenMoonViolet"));
		p.brokePBlu = Pool(Broken("BrokenPlanetBlue"));
		p.brokePEar = Pool(Broken("BrokenPlanetEarth"));
		p.brokePMar = Pool(Broken("BrokenPlanetMars"));
		p.brokePOdd = Pool(Broken("BrokenPlanetOdd"));
		p.brokePSan = Pool(Broken("BrokenPlanetSand"));
	}

	// A planet over a gravity well with a trigger and a turning mesh; canBreak 1 breaks into the
	// pool of its breakType, 0 shows particles.
	public static GameObject Planet(string name, int canBreak, int breakType, ParticleEmitter fx)
	{
		GameObject root = Prefab(name);
		GameObject well = Make("Well", root);
		well.AddComponent<GravWell>();
		// The well's trigger of radius 6 is what the ship enters; the planet's root gets no
		// collider of its own.
		Sphere(well, 6, true);
		GameObject mesh = Make("Mesh", root);
		mesh.AddComponent<PlanetRotate>();
		mesh.AddComponent<Renderer>();
		GravitySuicide planet = root.AddComponent<GravitySuicide>();
		planet.canBreak = canBreak;
		planet.breakType = breakType;
		planet.gravMesh = mesh.transform;
		planet.gravCollider = well;
		planet.explPart = fx;
		planet.animBlow = "Blow";
		planet.animBreak = "Break";
		return root;
	}

	public static GameObject Lava()
	{
		GameObject root = Prefab("PlanetLava");
		// Everything sits on the Lava child here: script, sound, trigger and ring. The root's
		// GravitySuicide points gravMesh, gravCollider and lavaPlanet at that child, with canBreak
		// 2 rather than the 0 or 1 described above Planet.
		GameObject lava = Make("Lava", root);
		LavaPlanet planet = lava.AddComponent<LavaPlanet>();
		lava.AddComponent<AudioSource>();
		Sphere(lava, 6, true);
		GameObject mesh = Make("LavaMesh", lava);
		mesh.AddComponent<Animation>();
		planet.planMesh = mesh.transform;
		// The lava ring gets a uniform local scale of 0.2, against 0.5 for suns.
		planet.ringBlast = Ring(lava, 0.2f);
		planet.haloPart = Make("Halo", lava).AddComponent<ParticleEmitter>();
		planet.explodeSound = Clip("LavaExplode");
		GravitySuicide suicide = root.AddComponent<GravitySuicide>();
		suicide.canBreak = 2;
		suicide.gravMesh = lava.transform;
		suicide.gravCollider = lava;
		suicide.lavaPlanet = lava;
		return root;
	}

	public static GameObject Sun(string name, ParticleEmitter fx)
	{
		GameObject root = Prefab(name);
		GameObject star = Make("Star", root);
		Sun_BlueDwarf_Grav sun = star.AddComponent<Sun_BlueDwarf_Grav>();
		star.AddComponent<AudioSource>();
		Sphere(star, 6, true);
		sun.planMesh = Make("Mesh", star).transform;
		sun.ringBlast = Ring(star, 0.5f);
		sun.haloPart = Make("Halo", star).AddComponent<ParticleEmitter>();
		sun.reboundSound = Clip("Rebound");
		GravitySuicide suicide = root.AddComponent<GravitySuicide>();
		suicide.canBreak = 0;
		suicide.gravMesh = star.transform;
		suicide.gravCollider = star;
		suicide.explPart = fx;
		return root;
	}

	public static GameObject Mine()
	{
		GameObject root = Prefab("Mine");
		SpaceMine mine = root.AddComponent<SpaceMine>();
		root.AddComponent<AudioSource>();
		// The mine's trigger of radius 4 sits on the root beside its script, whereas planets keep
		// their trigger on a child.
		Sphere(root, 4, true);
		mine.targetObj = Make("Mesh", root);
		mine.targetObj.AddComponent<Animation>();
		mine.explodeCore = Make("Core", root).transform;
		mine.explodParticle = Make("Explosion", root).AddComponent<ParticleEmitter>();
		mine.ringBlast = Make("Blast", root).AddComponent<ParticleEmitter>();
		mine.ringParticle = Make("Pulse", root).AddComponent<ParticleEmitter>();
		mine.explodeSound = Clip("MineExplode");
		return root;
	}

	// Junk, pods and nebulae drift over a mesh child with an idle animation.
	static GameObject Drifter(string name, float radius, bool trigger, out GameObject mesh)
	{
		GameObject root = Prefab(name);
		Sphere(root, radius, trigger);
		root.AddComponent<AudioSource>();
		// The mesh comes back through out so that each caller can aim its script's targetObj at
		// it.
		mesh = Make("Mesh", root);
		mesh.AddComponent<Animation>();
		return root;
	}

	public static GameObject Light(string name, ParticleEmitter fx)
	{
		// Light junk, pods and nebulae are triggers. Solid below uses the same radius 1 without a
		// trigger, so against the solid ship it gets OnCollisionEnter once on first overlap
		// instead of trigger messages.
		GameObject root = Drifter(name, 1, true, out GameObject mesh);
		LightJunk junk = root.AddComponent<LightJunk>();
		junk.targetObj = mesh;
		junk.impactFX = fx;
		// Clip makes a new AudioClip on each call, so each Light prefab's chink is its own object,
		// named Chink like the ship's.
		junk.chinkSound = Clip("Chink");
		return root;
	}

	public static SpaceJunk Solid(string name, ParticleEmitter fx)
	{
		GameObject root = Drifter(name, 1, false, out GameObject mesh);
		SpaceJunk junk = root.AddComponent<SpaceJunk>();
		junk.targetObj = mesh;
		junk.impactFX = fx;
		// This returns the script rather than the object so callers can reach targetObj; Pool is
		// then given junk.gameObject.
		return junk;
	}

	public static GameObject Pod(ParticleEmitter fx)
	{
		GameObject root = Drifter("EscapePod", 1.5f, true, out GameObject mesh);
		EscapePod pod = root.AddComponent<EscapePod>();
		pod.targetObj = mesh;
		pod.impactFX = fx;
		return root;
	}

	public static GameObject Cloud()
	{
		GameObject root = Drifter("Nebula", 3, true, out GameObject mesh);
		root.AddComponent<Nebula>().targetObj = mesh;
		return root;
	}

	static GameObject Broken(string name)
	{
		GameObject root = Prefab(name);
		root.AddComponent<Animation>();
		return root;
	}

	static Transform Ring(GameObject parent, float scale)
	{
		GameObject ring = Make("Ring", parent);
		ring.AddComponent<Renderer>();
		ring.transform.localScale = new Vector3(scale, scale, scale);
		return ring.transform;
	}

	// A number display on five NumPlace slots of ten digit objects.
	static NumDisplay Display(string tag, GameObject parent)
	{
		GameObject display = Make(tag, parent, tag);
		NumDisplay numbers = display.AddComponent<NumDisplay>();
		// Place1 to Place5 become numDispOne to numDispFive, so Place1 is the lowest slot.
		NumPlace[] places = Enumerable.Range(1, 5).Select(i => Make("Place" + i, display).AddComponent<NumPlace>()).ToArray();
		foreach (NumPlace place in places) {
			// Digit0 to Digit9 sit under each place, so digit[n] is the object for n.
			GameObject[] digit = Enumerable.Range(0, 10).Select(d => Make("Digit" + d, place.gameObject)).ToArray();
			place.zeroObject = digit[0];
			place.oneObject = digit[1];
			place.twoObject = digit[2];
			place.threeObject = digit[3];
			place.fourObject = digit[4];
			place.fiveObject = digit[5];
			place.sixObject = digit[6];
			place.sevenObject = digit[7];
			place.eightObject = digit[8];
			place.nineObject = digit[9];
		}
		numbers.numDispOne = places[0].gameObject;
		numbers.numDispTwo = places[1].gameObject;
		numbers.numDispThree = places[2].gameObject;
		numbers.numDispFour = places[3].gameObject;
		numbers.numDispFive = places[4].gameObject;
		return numbers;
	}

	// What a display shows, read from its lit digit objects, highest slot first; a blank slot is a space.
	public static string Shown(NumDisplay display)
	{
		string shown = "";
		foreach (GameObject slot in new[] { display.numDispFive, display.numDispFour, display.numDispThree, display.numDispTwo, display.numDispOne }) {
			NumPlace place = slot.GetComponent<NumPlace>();
			GameObject[] digits = { place.zeroObject, place.oneObject, place.twoObject, place.threeObject, place.fourObject, place.fiveObject, place.sixObject, place.sevenObject, place.eightObject, place.nineObject };
			// The first active digit object wins. For example, slots Five down to One lighting
			// nothing, nothing, 1, 2 and 0 give "  120".
			int lit = System.Array.FindIndex(digits, d => d.active);
			shown += lit < 0 ? " " : lit.ToString();
		}
		return shown;
	}

	public static GameObject Make(string name, GameObject parent = null, string tag = null, float x = 0, float y = 0)
	{
		var made = new GameObject(name);
		if (tag != null)
			made.tag = tag;
		// The parent is set before localPosition, so x and y are relative to it and z is always 0;
		// with no parent they are world coordinates.
		if (parent != null)
			made.transform.parent = parent.transform;
		made.transform.localPosition = new Vector3(x, y, 0);
		return made;
	}

	public static GameObject Prefab(string name)
	{
		GameObject prefab = Make(name);
		// Only the root is turned off here; children made under it keep their own flag until Pool
		// turns the whole tree off.
		prefab.active = false;
		return prefab;
	}

	public static Collider Sphere(GameObject on, float radius, bool trigger)
	{
		Collider collider = on.AddComponent<Collider>();
		collider.radius = radius;
		collider.isTrigger = trigger;
		return collider;
	}

	public static AudioClip Clip(string name) => new AudioClip { name = name };
}
