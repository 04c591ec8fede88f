/*
 * Spawns pooled scenery ahead of the main camera. Planets, moons and suns are placed at fixed
 * height intervals as the camera climbs. Junk objects appear on a timer just above the camera.
 * Start finds the object tagged ObjectPool and caches the ObjectPoolS component from each of its
 * pool objects, so it must run before Update touches any pool. Each spawn picks a pool at random,
 * reactivates the first inactive object in it and moves that object into place. If every object in
 * the chosen pool is active, nothing appears, but the schedule still advances.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class JunkSpawn : MonoBehaviour
{
	public GameObject objPoolSource;
	/// <summary>
	/// Seconds between junk spawn attempts. After each attempt, nextSpawn is set to Time.time plus
	/// this value.
	/// </summary>
	public float junkDelay = 1f;
	/// <summary>
	/// World units of height between successive planet rows. nextPlanet grows by this amount after
	/// each attempt.
	/// </summary>
	public float planetDistance = 1f;
	/// <summary>
	/// How far above the camera planets are kept filled in. A planet is attempted whenever
	/// nextPlanet is below the camera's y plus this value.
	/// </summary>
	private int heightSpawn = 100;
	/// <summary>
	/// Starts at 0. Update attempts at most one planet per frame, so any gap larger than
	/// planetDistance is closed over several frames, one row per frame.
	/// </summary>
	private float nextPlanet;
	private float nextSpawn;
	private ObjectPoolS planetPool;
	private ObjectPoolS junkPool;
	private Transform camTrans;
	/// <summary>
	/// The flags donskies and planDones let only the first inactive object found by a pool scan be
	/// used. Each is set to 1 on activation and cleared after the scan.
	/// </summary>
	private int donskies;
	private int planDones;
	/// <summary>
	/// Starts at 3, which is outside the 0 to 2 column range, so the first column pick is never
	/// rejected.
	/// </summary>
	private int lastLoc = 3;
	private ObjectPoolS minePool;
	private ObjectPoolS chunkPool;
	private ObjectPoolS twoOnePool;
	private ObjectPoolS asterPool;
	private ObjectPoolS GrCube;
	private ObjectPoolS nebPool;
	private ObjectPoolS satPool;
	private ObjectPoolS satPoolTwo;
	private ObjectPoolS ballPool;
	private ObjectPoolS flatPool;
	private ObjectPoolS keyPool;
	private ObjectPoolS smallPool;
	private ObjectPoolS tardisPool;
	private ObjectPoolS moonPool;
	private ObjectPoolS moonBluePool;
	private ObjectPoolS moonRustPool;
	private ObjectPoolS moonVioPool;
	private ObjectPoolS planBluGas;
	private ObjectPoolS planBlu;
	private ObjectPoolS planEarth;
	private ObjectPoolS planJup;
	private ObjectPoolS planLava;
	private ObjectPoolS planMar;
	private ObjectPoolS planOdd;
	private ObjectPoolS planSand;
	private ObjectPoolS sunBlu;
	private ObjectPoolS sunBrown;
	private ObjectPoolS sunDarkBlu;
	private ObjectPoolS sunRed;
	private ObjectPoolS sunYellow;

	public JunkSpawn()
	{
	}

	public virtual void Start()
	{
		// Overwrites whatever was assigned to objPoolSource in the inspector with the object
		// tagged ObjectPool.
		objPoolSource = GameObject.FindWithTag("ObjectPool");
		ObjectPool objectPool = objPoolSource.GetComponent(typeof(ObjectPool)) as ObjectPool;
		// Junk height uses this transform, cached once here. The planet check reads Camera.main
		// again every frame.
		camTrans = Camera.main.gameObject.transform;
		minePool = (objectPool.minePool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		chunkPool = (objectPool.chunkPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		twoOnePool = (objectPool.twoOnePool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		asterPool = (objectPool.asterPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		GrCube = (objectPool.GrCube.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		nebPool = (objectPool.nebPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		satPool = (objectPool.satPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		satPoolTwo = (objectPool.satPoolTwo.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		ballPool = (objectPool.ballPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		flatPool = (objectPool.flatPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		keyPool = (objectPool.keyPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		smallPool = (objectPool.smallPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		tardisPool = (objectPool.tardisPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		moonPool = (objectPool.moonPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		moonBluePool = (objectPool.moonBluePool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		moonRustPool = (objectPool.moonRustPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		moonVioPool = (objectPool.moonVioPool.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		planBluGas = (objectPool.planBluGas.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		planBlu = (objectPool.planBlu.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		planEarth = (objectPool.planEarth.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		planJup = (objectPool.planJup.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		planLava = (objectPool.planLava.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		planMar = (objectPool.planMar.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		planOdd = (objectPool.planOdd.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		planSand = (objectPool.planSand.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		sunBlu = (objectPool.sunBlu.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		sunBrown = (objectPool.sunBrown.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		sunDarkBlu = (objectPool.sunDarkBlu.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		sunRed = (objectPool.sunRed.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
		sunYellow = (objectPool.sunYellow.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS);
	}

	public virtual void Update()
	{
		if (nextPlanet < Camera.main.transform.position.y + heightSpawn)
		{
			// The pick has two steps: a group first, then a type inside that group. Each group
			// therefore gets a third of the spawns. Each moon gets 1/12, each planet 1/24 (eight
			// types in 4 to 11) and each sun 1/15.
			int planetGroup = UnityEngine.Random.Range(0, 3);
			int planetType = 0;
			switch (planetGroup)
			{
				case 0:
				{
					planetType = UnityEngine.Random.Range(0, 4);
					break;
				}
				case 1:
				{
					planetType = UnityEngine.Random.Range(4, 12);
					break;
				}
				case 2:
				{
					planetType = UnityEngine.Random.Range(12, 17);
					break;
				}
			}
			switch (planetType)
			{
				case 0:
				{
					planetPool = moonPool;
					break;
				}
				case 1:
				{
					planetPool = moonBluePool;
					break;
				}
				case 2:
				{
					planetPool = moonRustPool;
					break;
				}
				case 3:
				{
					planetPool = moonVioPool;
					break;
				}
				case 4:
				{
					planetPool = planBluGas;
					break;
				}
				case 5:
				{
					planetPool = planBlu;
					break;
				}
				case 6:
				{
					planetPool = planEarth;
					break;
				}
				case 7:
				{
					planetPool = planJup;
					break;
				}
				case 8:
				{
					planetPool = planLava;
					break;
				}
				case 9:
				{
					planetPool = planMar;
					break;
				}
				case 10:
				{
					planetPool = planOdd;
					break;
				}
				case 11:
				{
					planetPool = planSand;
					break;
				}
				case 12:
				{
					planetPool = sunBlu;
					break;
				}
				case 13:
				{
					planetPool = sunBrown;
					break;
				}
				case 14:
				{
					planetPool = sunDarkBlu;
					break;
				}
				case 15:
				{
					planetPool = sunRed;
					break;
				}
				case 16:
				{
					planetPool = sunYellow;
					break;
				}
			}
			// The column is redrawn until it differs from the previous one, so two consecutive
			// planets never share a column.
			int location = UnityEngine.Random.Range(0, 3);
			while (location == lastLoc)
			{
				location = UnityEngine.Random.Range(0, 3);
			}
			lastLoc = location;
			float offset = UnityEngine.Random.Range(-1f, 1.1f);
			// Columns sit at -5.5, 0 and 5.5. For example, location 2 with offset 0.5 gives x =
			// 6.0. The same offset also shifts this planet's y.
			float x = location * 5.5f - 5.5f + offset;
			int i = 0;
			// The scan covers the whole pool even after a hit. planDones keeps it from activating
			// more than one object.
			int poolSize = planetPool.objPool.Length;
			while (i < poolSize)
			{
				if (!planetPool.objPool[i].active)
				{
					if (planDones == 0)
					{
						planetPool.objPool[i].transform.position = new Vector3(x, nextPlanet + offset, 0f);
						planetPool.objPool[i].SetActiveRecursively(true);
						planDones = 1;
					}
				}
				i = checked(i + 1);
			}
			// nextPlanet advances even when no object was free, so a full pool skips that row
			// instead of retrying it.
			nextPlanet = nextPlanet + planetDistance;
			planDones = 0;
		}
		if (nextSpawn < Time.time)
		{
			// There are thirteen junk kinds (0 to 12), and each is equally likely.
			int junkType = UnityEngine.Random.Range(0, 13);
			switch (junkType)
			{
				case 0:
				{
					junkPool = minePool;
					break;
				}
				case 1:
				{
					junkPool = chunkPool;
					break;
				}
				case 2:
				{
					junkPool = twoOnePool;
					break;
				}
				case 3:
				{
					junkPool = asterPool;
					break;
				}
				case 4:
				{
					junkPool = GrCube;
					break;
				}
				case 5:
				{
					junkPool = nebPool;
					break;
				}
				case 6:
				{
					junkPool = satPool;
					break;
				}
				case 7:
				{
					junkPool = satPoolTwo;
					break;
				}
				case 8:
				{
					junkPool = ballPool;
					break;
				}
				case 9:
				{
					junkPool = flatPool;
					break;
				}
				case 10:
				{
					junkPool = smallPool;
					break;
				}
				case 11:
				{
					junkPool = tardisPool;
					break;
				}
				case 12:
				{
					junkPool = keyPool;
					break;
				}
			}
			int j = 0;
			int junkSize = junkPool.objPool.Length;
			while (j < junkSize)
			{
				if (!junkPool.objPool[j].active)
				{
					if (donskies == 0)
					{
						junkPool.objPool[j].SetActiveRecursively(true);
						// The object is activated before it is moved. It lands at a random x
						// between -5.5 and 5.5, and 20 units above the cached camera height.
						junkPool.objPool[j].transform.position = new Vector3(UnityEngine.Random.Range(-5.5f, 5.5f), camTrans.position.y + 20, 0f);
						donskies = 1;
					}
				}
				j = checked(j + 1);
			}
			// The timer restarts whether or not an object was available.
			nextSpawn = Time.time + junkDelay;
			donskies = 0;
		}
	}
}
