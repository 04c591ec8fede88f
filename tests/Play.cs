using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine and the scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts each test from a clean engine and clean script statics; the game scene is built as the
// program builds it.
static class Play
{
	public static void Clean(int seed = 1)
	{
		Engine.Clear();
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.seed = seed;
		GameCore.isKongregate = false;
		GameCore.userId = 0;
		GameCore.userName = "Guest";
		GameCore.gameAuthToken = "";
		GameCore.scoreStart = GameCore.score = 0;
		GameCore.soundOn = GameCore.musicOn = GameCore.inOrbit = GameCore.rescueScore = 0;
		GameCore.gameState = GameCore.isStarting = 0;
		GameCore.orbitCenter = null;
		GameCore.exitDistance = 4;
		GameCore.diffSet = 1;
		GameCore.holeSpeed = 0.05f;
		DestroyerOfWorlds.minYPos = -100;
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	// Runs frames until done, at most max of them; tells whether it got there.
	public static bool Until(Func<bool> done, int max = 300)
	{
		for (int i = 0; !done(); i++) {
			if (i == max)
				return false;
			Engine.Frame();
		}
		return true;
	}

	// The game scene once its first planets are placed, with them put back in the pools and junk
	// spaced out a minute apart, so that a test places what it needs; gives the ship.
	public static GameObject Scene(int seed = 1)
	{
		Clean(seed);
		Scenes.Game();
		Scenes.ship.gameObject.GetComponent<GameCore>().junkDelay = 60;
		Frames(20);
		foreach (var field in typeof(ObjectPool).GetFields().Where(f => f.FieldType == typeof(GameObject)))
			foreach (GameObject copy in Copies(field.Name))
				copy.SetActiveRecursively(false);
		return Scenes.ship.gameObject;
	}

	public static GameObject Launched()
	{
		GameObject ship = Scene();
		ship.SendMessage("startGame");
		return ship;
	}

	// A launched ship caught by a planet taken from the pool, 25 above it; gives the planet.
	public static GameObject Orbiting(string pool = "moonPool")
	{
		GameObject ship = Launched();
		GameObject planet = Put(pool, Above(ship, 25));
		Assert.True(Until(() => GameCore.inOrbit == 1));
		return planet;
	}

	public static GameObject[] Copies(string pool) =>
		((GameObject)typeof(ObjectPool).GetField(pool).GetValue(GameObject.FindWithTag("ObjectPool").GetComponent<ObjectPool>())).GetComponent<ObjectPoolS>().objPool;

	// Takes the first free copy of a pool out at a place, as the spawner does.
	public static GameObject Put(string pool, Vector3 at)
	{
		GameObject copy = Copies(pool).First(c => !c.active);
		copy.transform.position = at;
		copy.SetActiveRecursively(true);
		return copy;
	}

	public static T In<T>(GameObject g) where T : Component => (T)g.GetComponentInChildren(typeof(T));

	public static int Effects() => GameObject.FindGameObjectsWithTag("Effect").Length;

	public static Vector3 Above(GameObject g, float y) => g.transform.position + new Vector3(0, y, 0);
}
