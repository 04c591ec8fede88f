/*
 * Holds scene references to pool objects, one GameObject per kind of spawnable item, and carries
 * no logic of its own. JunkSpawn finds this component through the ObjectPool tag and reads an
 * ObjectPoolS component from each field it uses. Every field that JunkSpawn reads must therefore
 * be assigned in the scene, and each of those objects must have that component.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ObjectPool : MonoBehaviour
{
	public GameObject chunkPool;
	public GameObject minePool;
	public GameObject twoOnePool;
	public GameObject asterPool;
	public GameObject GrCube;
	public GameObject nebPool;
	public GameObject satPool;
	public GameObject satPoolTwo;
	public GameObject ballPool;
	public GameObject flatPool;
	public GameObject keyPool;
	public GameObject smallPool;
	public GameObject tardisPool;
	public GameObject escapePool;
	public GameObject moonPool;
	public GameObject moonBluePool;
	public GameObject moonRustPool;
	public GameObject moonSpekPool;
	public GameObject moonVioPool;
	public GameObject planBluGas;
	public GameObject planBlu;
	public GameObject planEarth;
	public GameObject planJup;
	public GameObject planLava;
	public GameObject planMar;
	public GameObject planOdd;
	public GameObject planSand;
	public GameObject sunBlu;
	public GameObject sunBrown;
	public GameObject sunDarkBlu;
	public GameObject sunRed;
	public GameObject sunYellow;
	public GameObject brokeM;
	public GameObject brokeMBlu;
	public GameObject brokeMRus;
	public GameObject brokeMSpe;
	public GameObject brokeMVio;
	public GameObject brokePBlu;
	public GameObject brokePEar;
	public GameObject brokePMar;
	public GameObject brokePOdd;
	public GameObject brokePSan;

	public ObjectPool()
	{
	}
}
