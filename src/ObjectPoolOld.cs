/*
 * Holds inspector references to pools and prefabs of suns, planets, moons, junk, mines and a
 * nebula, plus a static spawn slot. GimmeJunk has an empty body, so calling it does nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class ObjectPoolOld : MonoBehaviour {
	public GameObject[] sunPool;
	public GameObject[] planetPool;
	public GameObject[] moonPool;
	public GameObject lavaPlanet;
	public GameObject pulsarSun;
	public GameObject basicMoon;
	public GameObject[] fragJunk;
	public GameObject[] smallJunk;
	public GameObject[] largeJunk;
	public GameObject[] specJunk;
	public GameObject spaceMine;
	public GameObject nebula;
	public GameObject backupMine;
	public GameObject junkRootLarge;
	public GameObject junkRootMine;
	public GameObject junkRootNeb;
	public GameObject JunkRootRS;
	public GameObject JunkRootSmall;
	public static GameObject jSpawn;

	public static void GimmeJunk() {
	}
}
